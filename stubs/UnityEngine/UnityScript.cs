// Stand-in for UnityScript's built-in functions that the scripts call.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // The whole part.
        public static int parseInt(float value) => (int)value;
    }
}
