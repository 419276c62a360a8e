using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace JobTracker
{
    /// <summary>
    /// The queues the status window can switch between, filled by the printer-extension
    /// enumerations (one per driver id, possibly on other threads), and the one shown now. The
    /// window's queue list shows QueueNames; selecting another name there raises
    /// CurrentQueueChanged, and the app rebuilds the window for that queue.
    /// </summary>
    public class QueueManager
    {
        private Dictionary<string, IPrinterExtensionContext> _queues = new Dictionary<string, IPrinterExtensionContext>();
        private string _sCurrentQueueName;
        private IDataModelManager _dataModelManager;

        public event EventHandler CurrentQueueChanged;

        public QueueManager(string sCurrentQueueName)
        {
            _sCurrentQueueName = sCurrentQueueName;
            QueueNames = new ObservableCollection<string>();
        }

        /// <summary>
        /// Changed only under a lock on itself, which the window's binding shares.
        /// </summary>
        public ObservableCollection<string> QueueNames { get; private set; }

        public string CurrentQueueName
        {
            get { return _sCurrentQueueName; }
            set
            {
                if ((value == null) || (value == _sCurrentQueueName))
                {
                    return;
                }
                _sCurrentQueueName = value;
                if (CurrentQueueChanged != null)
                {
                    CurrentQueueChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A queue already known (another enumeration reported it too) keeps its first context.
        /// </summary>
        public void AddQueue(IPrinterExtensionContext context)
        {
            lock (QueueNames)
            {
                string sQueueName = context.Queue.Name;
                if (_queues.ContainsKey(sQueueName))
                {
                    return;
                }
                _queues.Add(sQueueName, context);
                if (IsQueueWithStatus(sQueueName))
                {
                    QueueNames.Add(sQueueName);
                }
            }
        }

        public IPrinterExtensionContext GetPrintQueueByName(string sQueueName)
        {
            lock (QueueNames)
            {
                IPrinterExtensionContext context;
                return _queues.TryGetValue(sQueueName, out context) ? context : null;
            }
        }

        /// <summary>
        /// The data model of the queue shown now: with it, queues on a local port, for which the
        /// printer reports no status, leave the list (the current one stays).
        /// </summary>
        public void SetDataModelManager(IDataModelManager dataModelManager)
        {
            lock (QueueNames)
            {
                _dataModelManager = dataModelManager;
                foreach (string sQueueName in new List<string>(QueueNames))
                {
                    if (!IsQueueWithStatus(sQueueName))
                    {
                        QueueNames.Remove(sQueueName);
                    }
                }
            }
        }

        private bool IsQueueWithStatus(string sQueueName)
        {
            return (_dataModelManager == null) || (sQueueName == _sCurrentQueueName) || !_dataModelManager.DoesQueueUseLocalPort(sQueueName);
        }
    }
}
