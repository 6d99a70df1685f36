using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class OperationGroup
    {
        #region Internal

        /// <summary>
        /// The number of operations of the group and of its nested groups.
        /// </summary>
        internal int OperationCount()
        {
            int count = Operations.Count;
            foreach (OperationGroup group in OperationGroups)
                count += group.OperationCount();
            return count;
        }

        private bool ContainsOperationsVisibleIn(OperationVisibility visibility)
        {
            foreach (Operation operation in Operations)
                if (operation.IsVisibleIn(visibility))
                    return true;
            return false;
        }

        #endregion

        #region Public

        /// <summary>
        /// True if an operation of the group shows as a button in grid rows.
        /// </summary>
        public bool ContainsGridOperations
        {
            get { return ContainsOperationsVisibleIn(OperationVisibility.Grid); }
        }

        /// <summary>
        /// True if an operation of the group shows in menus.
        /// </summary>
        public bool ContainsMenuOperations
        {
            get { return ContainsOperationsVisibleIn(OperationVisibility.Menu); }
        }

        /// <summary>
        /// True if an operation of the group shows in the toolbar.
        /// </summary>
        public bool ContainsToolbarOperations
        {
            get { return ContainsOperationsVisibleIn(OperationVisibility.Toolbar); }
        }

        /// <summary>
        /// Nested groups named 'M' + name are the sections of a group's meta references.
        /// </summary>
        public override IMetaReferable DeReferenceSection(string nameSection)
        {
            OperationGroup group = nameSection[0] == 'M' ? OperationGroups[NameKey, nameSection.Substring(1)] : null;
            if (group == null)
                throw new IxdevexDeReferenceException(null, "nested group of OperationGroup", nameSection);
            return group;
        }

        #endregion
    }
}
