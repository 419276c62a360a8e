/*
 * These tests cover how a second launch hands its request to an already running instance through
 * InterWindowMessaging. Each test starts a listener on a fresh messaging id, sends from a separate
 * InterWindowMessaging object, and then waits on the receiving instance's queue. One test checks
 * that job ids arrive in the order sent, and the other checks that a queue name with quotes and
 * spaces arrives intact alongside the starting tab.
 */
using System;
using System.Collections.Concurrent;
using JobTracker;
using Xunit;

namespace Tests.JobTracker
{
    /// <summary>
    /// A second launch hands its request to the instance already running, over the messaging id
    /// that OnStartup makes (queue + "JobTracker" for tracking, package + "DeviceStatusAppBehavior"
    /// for the window).
    /// </summary>
    public class InterWindowMessagingTests
    {
        /// <summary>
        /// Records each incoming request in a BlockingCollection, so the test thread can wait with
        /// a timeout for requests delivered elsewhere.
        /// </summary>
        private class RunningInstance : IInterWindowMessagingApp
        {
            public BlockingCollection<string> Requests = new BlockingCollection<string>();

            public void BringQueueToFront(string sQueueName, string sStartingTab)
            {
                // Joins the queue name and tab with "|" so a single string captures both
                // arguments.
                Requests.Add(sQueueName + "|" + sStartingTab);
            }

            public void AddNewJobToQueue(string sJobId)
            {
                Requests.Add(sJobId);
            }
        }

        private static string NewMessagingId(string sSuffix)
        {
            // A new GUID per test keeps ids from colliding across tests and runs, while the suffix
            // follows the pattern OnStartup uses.
            return "Tests" + Guid.NewGuid().ToString("N") + sSuffix;
        }

        [Fact]
        public void ASecondTrackerLaunchAddsItsJobToTheRunningTracker()
        {
            string sId = NewMessagingId("JobTracker");
            RunningInstance running = new RunningInstance();
            // Listening starts before any send, so the sends have a running instance to reach.
            new InterWindowMessaging(running).BeginListening(sId);

            // The sender gets its own RunningInstance, which receives nothing. Only the listener's
            // instance sees the jobs.
            InterWindowMessaging secondLaunch = new InterWindowMessaging(new RunningInstance());
            Assert.True(secondLaunch.SendRequestToAddJobToListOfJobsToTrack(sId, "417"));
            Assert.True(secondLaunch.SendRequestToAddJobToListOfJobsToTrack(sId, "418"));

            string sJob;
            // Waits up to 10 seconds for each request. "417" arriving before "418" shows that send
            // order is kept.
            Assert.True(running.Requests.TryTake(out sJob, 10000));
            Assert.Equal("417", sJob);
            Assert.True(running.Requests.TryTake(out sJob, 10000));
            Assert.Equal("418", sJob);
        }

        [Fact]
        public void ASecondWindowLaunchAsksTheRunningWindowForItsQueueAndTab()
        {
            string sId = NewMessagingId("DeviceStatusAppBehavior");
            RunningInstance running = new RunningInstance();
            new InterWindowMessaging(running).BeginListening(sId);

            // A queue name with spaces and embedded quotes must arrive unchanged, next to its tab
            // id.
            Assert.True(new InterWindowMessaging(new RunningInstance()).SendRequestToBringQueueToFront(sId, "Floor 2 \"Color\"", "status-job-queue-tab"));

            string sRequest;
            Assert.True(running.Requests.TryTake(out sRequest, 10000));
            Assert.Equal("Floor 2 \"Color\"|status-job-queue-tab", sRequest);
        }
    }
}
