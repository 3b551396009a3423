namespace Example
{
    public static class SelectScene
    {
        public static void RegisterAssets()
        {
        }

        public static void Build()
        {
        }
    }
}
