/*
 * Holds one process-wide folder path in a static field that any caller can set and read.
 */
namespace AppVManifestClasses
{
    public static class RememberingIngredientTempFolder
    {
        public static string IngredientTempFolder;

        public static void SetIngredientTempFolder(string value)
        {
            IngredientTempFolder = value;
        }

    }
}
