/*
 * Keeps two kinds of UI context. One is a stack of help-context IDs: a container ID sits at the
 * bottom and dialogs push and pop their own IDs over it. The other is a special-page feature
 * identifier that falls back to the job feature identifier whenever no special page is active.
 * Callers read the top help ID, or the special page, which comes back as null when only the job
 * context is set.
 */
using System;
using System.Collections.Generic;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class ContextTracker
    {
        /// <summary>
        /// Holds the job identifier from JobContext unless EnterSpecialPageContext has replaced it.
        /// </summary>
        private FeatureIdentifierClr SpecialPageContext;
        /// <summary>
        /// The 20 is only an initial capacity; the stack grows past it.
        /// </summary>
        private Stack<string> HelpContextStack = new Stack<string>(20);
        private FeatureIdentifierClr JobContext = new FeatureIdentifierClr(FeatureEnum.CP_DF_JOB);

        public ContextTracker()
        {
            SpecialPageContext = JobContext;
        }

        /// <summary>
        /// Peek throws InvalidOperationException if nothing has been set or pushed yet.
        /// </summary>
        public string GetCurrentHelpContext()
        {
            return HelpContextStack.Peek();
        }

        /// <summary>
        /// Replaces the top entry with containerID. If containerID already sits lower down, the
        /// call only pops. For example, with B on top of A, SetHelpContext("A") leaves just A.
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
        /// Pop throws InvalidOperationException on an empty stack, so each call must match an
        /// earlier push or set.
        /// </summary>
        public void PopHelpContext()
        {
            HelpContextStack.Pop();
        }

        public void EnterSpecialPageContext(FeatureIdentifierClr context)
        {
            SpecialPageContext = context;
        }

        public void ExitSpecialPageContext()
        {
            SpecialPageContext = JobContext;
        }

        /// <summary>
        /// Returns null while the field still holds the job identifier set by the constructor or by
        /// ExitSpecialPageContext.
        /// </summary>
        public FeatureIdentifierClr GetSpecialPageContext()
        {
            if (SpecialPageContext != JobContext)
            {
                return SpecialPageContext;
            }
            return null;
        }
    }
}
