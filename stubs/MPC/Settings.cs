// Stand-in for the reader SDK's communication settings.
namespace microsensys.MPC.Settings
{
    public class CommunicationSettings
    {
        public bool ReadOnlyNewDatasets { get; set; }
        public bool ResetPointersAfterRead { get; set; }
        /// <summary>Milliseconds between two checks of the reader.</summary>
        public int WaitBetweenChecks { get; set; } = 1000;
    }
}
