/*
 * Maps EAudioEvent values to inspector-assigned AudioClip fields through a static dictionary built
 * in Awake, so a lookup through any instance uses whichever instance woke most recently.
 * GetAudioClip reads that map, IsUISound classifies events by where their numeric value falls
 * relative to the menu events, and IsForceSplitScreenPitchSound answers false for every event.
 * Callers must wait until some instance has run Awake, because the map is null before then and a
 * lookup would throw a NullReferenceException.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEDEX.Audio
{
	public class AudioEvents : MonoBehaviour
	{
		/// <summary>
		/// Shared by all instances. Each Awake replaces the whole dictionary with a fresh one built
		/// from that instance's fields, and nothing here clears it when an instance is destroyed.
		/// </summary>
		static Dictionary<EAudioEvent, AudioClip> mAudioClipLUT = null;
		
		/// <summary>
		/// Menu clips. IsUISound counts an event as a UI sound by its value lying from
		/// AE_MenuSelect through AE_MenuClick, so these four qualify only while the enum keeps them
		/// in that range.
		/// </summary>
		public AudioClip AE_MenuSelect;
		public AudioClip AE_MenuBack;
		public AudioClip AE_MenuError;
		public AudioClip AE_MenuClick;
		
		/// <summary>
		/// HUD clips, each registered in Awake under the event of the same name.
		/// </summary>
		public AudioClip AE_HUD_GoalCount;
		public AudioClip AE_HUD_GoalComplete;
		public AudioClip AE_HUD_GoalFailed;
		public AudioClip AE_HUD_ItemUnavailable;
		public AudioClip AE_HUD_BadCall;
		public AudioClip AE_HUD_LevelComplete;
		public AudioClip AE_HUD_LevelFailed;
		public AudioClip AE_HUD_ArrowPlaced;
		public AudioClip AE_HUD_ArrowRemoved;
		public AudioClip AE_HUD_DoctorPlaced;
		public AudioClip AE_HUD_DoctorRemoved;
		public AudioClip AE_HUD_TrainingSpeech;
		
		/// <summary>
		/// Doctor clips: one heal sound per doctor type, plus heal failure, freeze and unfreeze.
		/// </summary>
		public AudioClip AE_DoctorHealAdmissionsNurse;
		public AudioClip AE_DoctorHealAnaesthetist;
		public AudioClip AE_DoctorHealDermatologist;
		public AudioClip AE_DoctorHealDietician;
		public AudioClip AE_DoctorHealGP;
		public AudioClip AE_DoctorHealMobileDoctor;
		public AudioClip AE_DoctorHealMultiDisease;
		public AudioClip AE_DoctorHealStudent;
		public AudioClip AE_DoctorHealSexualHealth;
		public AudioClip AE_DoctorHealTVCameraPerson;
		public AudioClip AE_DoctorHealTVResearcher;
		public AudioClip AE_DoctorHealFailed;
		public AudioClip AE_DoctorFrozen;
		public AudioClip AE_DoctorUnfrozen;
		
		/// <summary>
		/// Patient healed clips, one per condition.
		/// </summary>
		public AudioClip AE_PatientHealedChickenPox;
		public AudioClip AE_PatientHealedConjunctivitis;
		public AudioClip AE_PatientHealedDiarrhoea;
		public AudioClip AE_PatientHealedFlatulence;
		public AudioClip AE_PatientHealedGenitalWarts;
		public AudioClip AE_PatientHealedHaemorrhoids;
		public AudioClip AE_PatientHealedHayfever;
		public AudioClip AE_PatientHealedHives;
		public AudioClip AE_PatientHealedHyperhidrosis;
		public AudioClip AE_PatientHealedAthletesFoot;
		public AudioClip AE_PatientHealedPubicLice;
		public AudioClip AE_PatientHealedRaynaudsSyndrome;
		public AudioClip AE_PatientHealedRickets;
		public AudioClip AE_PatientHealedUnderactiveThyroid;
		
		/// <summary>
		/// Patient move clips, listed by condition in the same order as the healed clips.
		/// </summary>
		public AudioClip AE_PatientMoveChickenPox;
		public AudioClip AE_PatientMoveConjunctivitis;
		public AudioClip AE_PatientMoveDiarrhoea;
		public AudioClip AE_PatientMoveFlatulence;
		public AudioClip AE_PatientMoveGenitalWarts;
		public AudioClip AE_PatientMoveHaemorrhoids;
		public AudioClip AE_PatientMoveHayfever;
		public AudioClip AE_PatientMoveHives;
		public AudioClip AE_PatientMoveHyperhidrosis;
		public AudioClip AE_PatientMoveAthletesFoot;
		public AudioClip AE_PatientMovePubicLice;
		public AudioClip AE_PatientMoveRaynaudsSyndrome;
		public AudioClip AE_PatientMoveRickets;
		public AudioClip AE_PatientMoveUnderactiveThyroid;
		
		/// <summary>
		/// Awake runs before Start on objects present at scene load, so the map is ready for other
		/// components' Start methods. If an event were added twice, Dictionary.Add would throw
		/// ArgumentException and the rest of Awake would not run.
		/// </summary>
		void Awake()
		{
			// Building a new dictionary lets a second instance's Awake replace the map instead of
			// hitting duplicate keys.
			mAudioClipLUT	= new Dictionary<EAudioEvent, AudioClip>();
			
			// Each Add stores the field's current reference, so assigning the field later does not
			// update the map. A field left unassigned is stored as null, and GetAudioClip still
			// reports it as found.
			mAudioClipLUT.Add( EAudioEvent.AE_MenuSelect, AE_MenuSelect );
			mAudioClipLUT.Add( EAudioEvent.AE_MenuBack, AE_MenuBack );
			mAudioClipLUT.Add( EAudioEvent.AE_MenuError, AE_MenuError );
			mAudioClipLUT.Add( EAudioEvent.AE_MenuClick, AE_MenuClick );
			
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_GoalCount, AE_HUD_GoalCount );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_GoalComplete, AE_HUD_GoalComplete );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_GoalFailed, AE_HUD_GoalFailed );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_ItemUnavailable, AE_HUD_ItemUnavailable );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_BadCall, AE_HUD_BadCall );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_LevelComplete, AE_HUD_LevelComplete );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_LevelFailed, AE_HUD_LevelFailed );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_ArrowPlaced, AE_HUD_ArrowPlaced );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_ArrowRemoved, AE_HUD_ArrowRemoved );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_DoctorPlaced, AE_HUD_DoctorPlaced );
			mAudioClipLUT.Add( EAudioEvent.AE_HUD_DoctorRemoved, AE_HUD_DoctorRemoved );
			
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealAdmissionsNurse, AE_DoctorHealAdmissionsNurse );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealAnaesthetist, AE_DoctorHealAnaesthetist );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealDermatologist, AE_DoctorHealDermatologist );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealDietician, AE_DoctorHealDietician );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealGP, AE_DoctorHealGP );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealMobileDoctor, AE_DoctorHealMobileDoctor );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealMultiDisease, AE_DoctorHealMultiDisease );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealStudent, AE_DoctorHealStudent );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealSexualHealth, AE_DoctorHealSexualHealth );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealTVCameraPerson, AE_DoctorHealTVCameraPerson );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealTVResearcher, AE_DoctorHealTVResearcher );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorHealFailed, AE_DoctorHealFailed );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorFrozen, AE_DoctorFrozen );
			mAudioClipLUT.Add( EAudioEvent.AE_DoctorUnfrozen, AE_DoctorUnfrozen );
			
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedChickenPox, AE_PatientHealedChickenPox );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedConjunctivitis, AE_PatientHealedConjunctivitis );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedDiarrhoea, AE_PatientHealedDiarrhoea );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedFlatulence, AE_PatientHealedFlatulence );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedGenitalWarts, AE_PatientHealedGenitalWarts );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedHaemorrhoids, AE_PatientHealedHaemorrhoids );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedHayfever, AE_PatientHealedHayfever );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedHives, AE_PatientHealedHives );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedHyperhidrosis, AE_PatientHealedHyperhidrosis );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedAthletesFoot, AE_PatientHealedAthletesFoot );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedPubicLice, AE_PatientHealedPubicLice );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedRaynaudsSyndrome, AE_PatientHealedRaynaudsSyndrome );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedRickets, AE_PatientHealedRickets );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientHealedUnderactiveThyroid, AE_PatientHealedUnderactiveThyroid );
			
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveChickenPox, AE_PatientMoveChickenPox );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveConjunctivitis, AE_PatientMoveConjunctivitis );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveDiarrhoea, AE_PatientMoveDiarrhoea );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveFlatulence, AE_PatientMoveFlatulence );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveGenitalWarts, AE_PatientMoveGenitalWarts );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveHaemorrhoids, AE_PatientMoveHaemorrhoids );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveHayfever, AE_PatientMoveHayfever );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveHives, AE_PatientMoveHives );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveHyperhidrosis, AE_PatientMoveHyperhidrosis );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveAthletesFoot, AE_PatientMoveAthletesFoot );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMovePubicLice, AE_PatientMovePubicLice );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveRaynaudsSyndrome, AE_PatientMoveRaynaudsSyndrome );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveRickets, AE_PatientMoveRickets );
			mAudioClipLUT.Add( EAudioEvent.AE_PatientMoveUnderactiveThyroid, AE_PatientMoveUnderactiveThyroid );
		}
		
		// Use this for initialization
		void Start()
		{
		}
		
		// Update is called once per frame
		void Update()
		{
		}
		
		/// <summary>
		/// Returns true whenever the event has an entry, even if that entry's clip is null, so
		/// callers must also check audioClip. For events never added in Awake it returns false with
		/// audioClip null.
		/// </summary>
		public bool GetAudioClip( EAudioEvent eAudioEvent, out AudioClip audioClip )
		{
			audioClip = null;
			return mAudioClipLUT.TryGetValue( eAudioEvent, out audioClip );
		}
		
		/// <summary>
		/// This is a range test on the enum's underlying values. If the enum declares
		/// AE_MenuSelect, AE_MenuBack, AE_MenuError and AE_MenuClick consecutively, those four
		/// return true, and so would any event declared between the two ends.
		/// </summary>
		public bool IsUISound( EAudioEvent eAudioEvent )
		{
			return (eAudioEvent >= EAudioEvent.AE_MenuSelect) && (eAudioEvent <= EAudioEvent.AE_MenuClick);
		}
		
		/// <summary>
		/// Returns false whatever eAudioEvent is.
		/// </summary>
		public bool IsForceSplitScreenPitchSound( EAudioEvent eAudioEvent )
		{
			return false;
		}
	}
}
