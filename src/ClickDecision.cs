namespace AssemblyCSharp
{
    // Which menu button opened the screen.
    public static class ClickDecision
    {
        public static string getBackContents()
        {
            return GameManager.BackContents;
        }
    }
}
