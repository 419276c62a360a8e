/*
 * Base for a molecule made of child molecules, which folds their answers into one. Existence
 * follows a fixed precedence, validity requires every child to be valid, and activation is
 * forwarded in list order. Children come from the overridable GetChildMolecules, which by default
 * returns _childMolecules, so a subclass can supply them from elsewhere.
 */
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    public abstract class CompositeMolecule : MoleculeBase
    {
        protected List<IMolecule> _childMolecules = new List<IMolecule>();

        public CompositeMolecule(IUIServices uiServices)
            : base(uiServices)
        {
        }

        /// <summary>
        /// Any YES child wins at once. Otherwise BIDI beats JOB_STATUS, which beats CONDITIONAL. No
        /// children, or all NO, gives NO. A child's NeedsToExist runs once per pass.
        /// </summary>
        public override NeedsToExistEnum NeedsToExist()
        {
            // For example, children answering CONDITIONAL, JOB_STATUS and NO set two flags, and
            // the method returns JOB_STATUS. Values other than the four checked leave every flag
            // unset.
            bool bConditional = false;
            bool bBidi = false;
            bool bJobStatus = false;
            foreach (IMolecule molecule in GetChildMolecules())
            {
                NeedsToExistEnum needsToExist = molecule.NeedsToExist();
                if (needsToExist == NeedsToExistEnum.YES)
                {
                    // Returning here skips the remaining children, so their NeedsToExist calls,
                    // and any side effects those calls carry, do not run on this pass.
                    return NeedsToExistEnum.YES;
                }
                else if (needsToExist == NeedsToExistEnum.CONDITIONAL)
                {
                    bConditional = true;
                }
                else if (needsToExist == NeedsToExistEnum.BIDI)
                {
                    bBidi = true;
                }
                else if (needsToExist == NeedsToExistEnum.JOB_STATUS)
                {
                    bJobStatus = true;
                }
            }
            if (bBidi)
            {
                return NeedsToExistEnum.BIDI;
            }
            else if (bJobStatus)
            {
                return NeedsToExistEnum.JOB_STATUS;
            }
            else if (bConditional)
            {
                return NeedsToExistEnum.CONDITIONAL;
            }

            return NeedsToExistEnum.NO;
        }

        public override void Activate()
        {
            // Children are activated in list order, and Deactivate walks the same order.
            foreach (IMolecule molecule in GetChildMolecules())
            {
                molecule.Activate();
            }
        }

        public override void Deactivate()
        {
            foreach (IMolecule molecule in GetChildMolecules())
            {
                molecule.Deactivate();
            }
        }

        protected virtual List<IMolecule> GetChildMolecules()
        {
            return _childMolecules;
        }

        public override bool IsValid()
        {
            // The loop stops at the first invalid child, and an empty child list counts as valid.
            foreach (IMolecule molecule in GetChildMolecules())
            {
                if (!molecule.IsValid())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
