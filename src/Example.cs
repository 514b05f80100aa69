/*
 * Strings that ActivityManager pre-fills into a task screen's text fields.
 */
using UnityEngine;

public class Example : MonoBehaviour
{
    public string[] textInTextFields;
      
}
