namespace JobTracker
{
    /// <summary>
    /// A job that this tracker was started for, or that a later launch handed over. It is matched
    /// against the printer's job list by its id string.
    /// </summary>
    public class JobToTrack
    {
        /// <summary>
        /// Set once the resources-required notice has been shown for this job, so a job that stays
        /// pending-held gets that notice only once.
        /// </summary>
        public bool _fHasShownHeldForResourcesWarning = false;

        public JobToTrack(string sJobId)
        {
            JobId = sJobId;
        }

        public string JobId { get; private set; }
    }
}
