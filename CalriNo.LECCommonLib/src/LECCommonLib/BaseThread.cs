/*
 * Runs a worker loop on a thread-pool thread, driven by two events. StartThread queues WorkThread
 * and blocks on mainNotifyEvent until InitializeWorkThread has finished, then reports
 * IsThreadRunning. The loop waits up to ChildTerminateWait milliseconds on childNotifyEvent and
 * calls ExecuteWorkThread after each timeout. It ends when the event is signalled or
 * ExecuteWorkThread returns false, then runs TerminateWorkThread and sets mainNotifyEvent again,
 * which is what StopThread waits for.
 */
using System;
using System.Threading;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for BaseThread.
	/// </summary>
	public class BaseThread
	{
		/// <summary>
		/// Always reports false; assigned values are discarded.
		/// </summary>
		public bool LogConsole
		{
			set
			{}
			get {return false;}
		}

		public bool IsThreadRunning
		{
			get{return m_bIsThreadRunning;}
			set{m_bIsThreadRunning = value;}
		}

		protected int ChildTerminateWait
		{
			get{return m_iChildTerminateWait;}
			set{m_iChildTerminateWait = value;}
		}

		/// <summary>
		/// The default of 2000 ms means an idle loop calls ExecuteWorkThread about every two
		/// seconds plus the time each call takes.
		/// </summary>
		private int m_iChildTerminateWait = 2000;
		private bool m_bIsThreadRunning;
		/// <summary>
		/// Manual reset, so a Set stays visible until StartThread or StopThread resets it before
		/// its next wait.
		/// </summary>
		private ManualResetEvent mainNotifyEvent = new ManualResetEvent(false);
		/// <summary>
		/// Auto reset: one Set from StopThread releases one wait and then clears itself.
		/// </summary>
		private AutoResetEvent childNotifyEvent = new AutoResetEvent(false);

        /// <summary>
        /// Function to start the work thread and wait until it has initialized
        /// </summary>
        public bool StartThread()
        {
            bool bRetVal = false;
            try
            {
                // Returns at once if a worker is already marked running, so repeated calls start
                // no second loop.
                bRetVal = IsThreadRunning;
                if (bRetVal == true)
                    return true;

                mainNotifyEvent.Reset();
                if (!ThreadPool.QueueUserWorkItem(new WaitCallback(WorkThread)))
                    return false;
                // Released whether initialization succeeds or fails; IsThreadRunning then tells
                // which.
                mainNotifyEvent.WaitOne();
                bRetVal = IsThreadRunning;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, String.Format("BaseThread.StartThread - Exception = " + e.Message + " " + e.InnerException));
            }
            return bRetVal;
        }

		public bool Shutdown
		{
			get {return m_bShutdown;}
			set {m_bShutdown = value;}
		}

		private bool m_bShutdown;

        /// <summary>
        /// Function to stop a thread if outstanding or terminate if sleeping
        /// </summary>
        public bool StopThread()
        {
            try
            {
                mainNotifyEvent.SafeWaitHandle.DangerousGetHandle().ToInt32();
                // The check and the reset run under the same lock the worker holds while it
                // signals completion. A worker that has already finished is therefore seen as
                // stopped and not waited on.
                lock (this)
                {
                    if (!IsThreadRunning)
                        return true;
                    mainNotifyEvent.Reset();
                }
                // Lets the subclass abort its current work; the Set that follows then ends the
                // loop at its next wait.
                InterruptWorkThread(true);
                childNotifyEvent.Set();
                mainNotifyEvent.WaitOne();
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, String.Format("BaseThread.StopThread - Exception = " + e.Message + " " + e.InnerException));
            }
            return true;
        }

        /// <summary>
        /// Interrupt thread and don't shut it down
        /// </summary>
        /// <returns></returns>
        public bool InterruptThread()
        {
            // Passes false so the subclass can interrupt current work while the loop keeps
            // running.
            InterruptWorkThread(false);
            return true;
        }

        /// <summary>
        /// Virtual functions to initialize, terminate and interrupt the thread
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitializeWorkThread() { return true; }
        protected virtual bool ExecuteWorkThread() { return true; }
        protected virtual bool TerminateWorkThread() { return true; }

        /// <summary>
        /// Interrupt the thread from the main process
        /// </summary>
        /// <param name="pbAbort"></param>
        protected virtual void InterruptWorkThread(bool pbAbort) { }

        /// <summary>
        /// Function to thread execution unti the Shutdown signal is recieved
        /// </summary>
        /// <param name="stateInfo"></param>
        private void WorkThread(object stateInfo)
        {
            // Set before InitializeWorkThread and cleared again if that fails, so StartThread
            // reads false after a failed start.
            IsThreadRunning = true;
            if (!InitializeWorkThread())
            {
                IsThreadRunning = false;
                IntPtr p2 = mainNotifyEvent.SafeWaitHandle.DangerousGetHandle();
                if (p2.ToInt32() != -1)
                    mainNotifyEvent.Set();
                return;
            }
            IntPtr p1 = mainNotifyEvent.SafeWaitHandle.DangerousGetHandle();
            if (p1.ToInt32() != -1)
                mainNotifyEvent.Set();
            // Cleared here so a true left from an earlier run does not end the new loop at once.
            Shutdown = false;

            try
            {
                //While not at shutdown, execute work thread
                while (!Shutdown)
                {
                    // WaitOne returns true only when the event is signalled, and that is taken as
                    // the stop request.
                    Shutdown = childNotifyEvent.WaitOne(ChildTerminateWait, false);
                    if (!Shutdown)
                    {
                        Shutdown = !ExecuteWorkThread();
                    }
                }
                // Skipped if an exception leaves the loop; the completion signal below still runs.
                TerminateWorkThread();
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.lf_Always, String.Format("BaseThread.WorkThread1 - Exception = " + e.Message + " " + e.InnerException));
            }
            lock (this)
            {
                try
                {
                    IntPtr p = mainNotifyEvent.SafeWaitHandle.DangerousGetHandle();
                    if (p.ToInt32() != -1)
                    {
                        mainNotifyEvent.SafeWaitHandle.DangerousGetHandle().ToInt32();
                        mainNotifyEvent.Set();
                    }
                    IsThreadRunning = false;
                }
                catch (Exception e)
                {
                    Logging.Instance.Log(LoggingFlag.lf_Always, String.Format("BaseThread.WorkThread2 - Exception = " + e.Message + " " + e.InnerException));
                    IsThreadRunning = false;
                }
            }
        }
	}
}
