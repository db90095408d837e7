using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace iCurrency_Desktop.Communications
{
    /// <summary>
    /// Manages the communications of the system. This puts a layer of abstraction
    /// between the communications and the rest of the code.
    /// </summary>
    class CommunicationsManager
    {
        // store the number of communication tasks in progress.
        private Int32 numberOfTasks = 0;

        // a private delegate that can be used to identify when the communications status has been changed.
        private EventHandler communicationsStatusChanged;
        public event EventHandler CommunicationsStatusChanged
        {
            add
            {
                EventHandler eventHandler = communicationsStatusChanged;
                EventHandler previousEventHandler;
                EventHandler combinedEventHandler;
                do
                {
                    previousEventHandler = eventHandler;
                    combinedEventHandler = (EventHandler)EventHandler.Combine(previousEventHandler, value);
                    // The swap succeeds only if the field still holds the delegate that the
                    // combine was built from. If another thread added or removed a handler in
                    // between, the loop retries with the newer list, so no subscription is lost.
                    eventHandler = Interlocked.CompareExchange(ref communicationsStatusChanged, combinedEventHandler, previousEventHandler);
                }
                while (eventHandler != previousEventHandler);
            }
            remove
            {
                EventHandler eventHandler = communicationsStatusChanged;
                EventHandler previousEventHandler;
                EventHandler removedEventHandler;
                do
                {
                    previousEventHandler = eventHandler;
                    removedEventHandler = (EventHandler)EventHandler.Remove(previousEventHandler, value);
                    // This uses the same retry as add. The removal is rebuilt from the latest list
                    // whenever another thread changed it between the read and the swap.
                    eventHandler = Interlocked.CompareExchange(ref communicationsStatusChanged, removedEventHandler, previousEventHandler);
                }
                while (eventHandler != previousEventHandler);
            }
        }

        // a nice clean property for getting the current status.
        public CommunicationsStatus Status { get; private set; }

        // a read only property that reports whether no communication tasks are in progress.
        public bool Free
        {
            get 
            {
                return numberOfTasks == 0;
            }
        }

        /// <summary>
        /// Called to add communications.
        /// Will always succeed.
        /// </summary>
        public void AddConnection()
        {
            // check if the communciations status was free or not
            Boolean statusChanged = false;
            // This is read before the increment, so it is true only on the step from zero tasks to
            // one. Read afterwards, it would always be false.
            statusChanged = this.Free;

            // increment the number of tasks
            numberOfTasks++;

            // set the status to busy
            Status = CommunicationsStatus.Busy;

            // throw the event, if we went from not busy to busy.
            if (statusChanged && communicationsStatusChanged != null)
            {
                // Only the idle-to-busy change is reported. Adding a second or third task raises
                // nothing.
                communicationsStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called to remove a communications task that has failed.
        /// </summary>
        public void FailConnection()
        {
            // decrement the connection
            numberOfTasks--;

            // update the status once no tasks remain
            if (this.Free)
            {
                // set the status to error.
                Status = CommunicationsStatus.Error;

                // This fires only when the last task ends. A failure while other tasks are still
                // running leaves the status Busy.
                if (communicationsStatusChanged != null)
                {
                    communicationsStatusChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// called to remove a communications task that has finished.
        /// </summary>
        public void FreeConnection()
        {
            // decrement the connection
            numberOfTasks--;

            // update the status once no tasks remain
            if (this.Free)
            {
                // set the status to ready.
                Status = CommunicationsStatus.Ready;

                // Invoking a delegate with no subscribers would throw, so it is tested for null
                // first.
                if (communicationsStatusChanged != null)
                {
                    communicationsStatusChanged(this, new EventArgs());
                }
            }
        }
    }
}
