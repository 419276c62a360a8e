/*
 * Tracks where the user is in the UI: a stack of help-context ids, an optional non-job feature
 * context with a collection index, a display-only non-job flag and the current tab id. JobContext
 * is a fixed marker value. NonJobContext equals it whenever no non-job context is active, and the
 * getters test against it. None of these pieces of state depend on each other except that
 * IsNonJobContextForDisplayPurposes combines the flag with the marker check.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class ContextTracker
    {
        #region Private Fields

        /// <summary>
        /// Starts with a capacity of 20 entries but grows as needed; the top entry is the current
        /// help context.
        /// </summary>
        private Stack<string> HelpContextStack = new Stack<string>(20);
        
        /// <summary>
        /// Marker value: when NonJobContext equals this, no non-job context is active.
        /// </summary>
        private FeatureIdentifierClr JobContext = new FeatureIdentifierClr(FeatureEnum.F_SELECT_FINISHING_OPTIONS);
       
        private FeatureIdentifierClr NonJobContext;
        private uint CollectionIndex;

        #endregion
        
        #region Public Methods

        public ContextTracker()
        {
            NonJobContext = JobContext;
        }

        /// <summary>
        /// Peek throws InvalidOperationException if nothing has been pushed or set yet.
        /// </summary>
        public string GetCurrentHelpContext()
        {
            return HelpContextStack.Peek();
        }

        /// <summary>
        /// Replaces the top entry rather than stacking, unless the id is already lower in the
        /// stack. Example: with [A, B] (B on top), SetHelpContext("C") gives [A, C], while
        /// SetHelpContext("A") gives just [A].
        /// </summary>
        public void SetHelpContext(string containerID)
        {
            if (HelpContextStack.Count != 0)
            {
                HelpContextStack.Pop();
            }
            if (!HelpContextStack.Contains(containerID))
            {
                HelpContextStack.Push(containerID);
            }
        }

        public void PushHelpContext(string dialogID)
        {
            HelpContextStack.Push(dialogID);
        }

        /// <summary>
        /// Pop throws InvalidOperationException on an empty stack, so pushes and pops must be
        /// paired.
        /// </summary>
        public void PopHelpContext()
        {
            HelpContextStack.Pop();
        }

        public void EnterNonJobContext(FeatureIdentifierClr context, uint index = 0)
        {
            NonJobContext = context;
            CollectionIndex = index;
        }

        public void ExitNonJobContext()
        {
            // CollectionIndex is left unchanged, so GetNonJobContextIndex still reports the last
            // index entered.
            NonJobContext = JobContext;
        }

        /// <summary>
        /// Returns null while no non-job context is active, including after EnterNonJobContext was
        /// given the JobContext marker itself.
        /// </summary>
        public FeatureIdentifierClr GetNonJobContext()
        {
            if (NonJobContext != JobContext)
            {
                return NonJobContext;
            }
            
            return null;
        }

        public uint GetNonJobContextIndex()
        {
            return CollectionIndex;
        }

        public void EnterNonJobContextDisplayPurposesOnly()
        {
            _isNonJobContextForDisplayPurposes = true;
        }

        public void ExitNonJobContextDisplayPurposesOnly()
        {
            _isNonJobContextForDisplayPurposes = false;
        }

        /// <summary>
        /// True if either the display-only flag is set or a real non-job context is active.
        /// </summary>
        public bool IsNonJobContextForDisplayPurposes()
        {
            return _isNonJobContextForDisplayPurposes || NonJobContext != JobContext;
        }

        public void SetCurrentTabId(string id)
        {
            CurrentTabId = id;
        }

        public string GetCurrentTabId()
        {
            return CurrentTabId;
        }

        private bool _isNonJobContextForDisplayPurposes = false;
        private string CurrentTabId;
        #endregion
    }
}
