// Registers every scene builder: each static class in namespace Example.Scenes with a public static Register().
using System.Linq;

namespace Example
{
    public static class SceneRegistry
    {
        static bool registered;

        public static void RegisterAll()
        {
            if (registered)
                return;
            registered = true;
            foreach (var t in typeof(SceneRegistry).Assembly.GetTypes().Where(t => t.Namespace == "Example.Scenes" && t.IsAbstract && t.IsSealed))
                t.GetMethod("Register", System.Type.EmptyTypes)?.Invoke(null, null);
        }
    }
}
