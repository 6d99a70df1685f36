using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Format
    {
        #region Internal
        #endregion

        #region Public

        /// <summary>
        /// The domain's format for showing the member in a layout of the given type by default: the
        /// first valid format that is the default for that type, or null.
        /// </summary>
        public static Format GetDefaultFormat(Member member, LayoutType layoutType)
        {
            foreach (Format format in The.Domain.Formats)
                if ((format.DefaultFor & layoutType) != 0 && format.IsValidFor(member, layoutType))
                    return format;

            return null;
        }

        /// <summary>
        /// The domain's formats that can show the member in a layout of the given type.
        /// </summary>
        public static IndexedList<Format> GetValidFormats(Member member, LayoutType layoutType)
        {
            IndexedList<Format> formats = Collection();
            foreach (Format format in The.Domain.Formats)
                if (format.IsValidFor(member, layoutType))
                    formats.Add(format);

            return formats;
        }

        /// <summary>
        /// Can this format show the member in a layout of the given type?  The layout type must be
        /// one the format is allowed in; an operation group needs a format of operations and any
        /// other member one that is not.  Each of the format's requirements that is set must hold:
        /// the quantity of the member, the quantity of the member it is found from (None when
        /// there is none), the base data type of the member's class (Reference for an object
        /// class), and discriminative members in the member's object class.
        /// </summary>
        public bool IsValidFor(Member member, LayoutType layoutType)
        {
            if ((AllowedIn & layoutType) == 0)
                return false;
            if ((member is OperationGroup) != (OperationFormat != null))
                return false;
            if (member is OperationGroup)
                return true;

            if (MemberItemQuantity != ItemQuantity._undefined_ && member.ActualQuantity != MemberItemQuantity)
                return false;

            Property property = member as Property;
            Member source = property == null ? null : property.FromClauseSourceMember;
            ItemQuantity sourceQuantity = source == null ? (ItemQuantity)ItemQuantity.None : source.ActualQuantity;
            if (SourceItemQuantity != ItemQuantity._undefined_ && sourceQuantity != SourceItemQuantity)
                return false;

            DataClass dataClass = member.MemberClass as DataClass;
            int baseDataType = dataClass == null ? BaseDataType.Reference : (int)dataClass.BaseDataType;
            if (MemberBaseDataType != BaseDataType.Empty && (MemberBaseDataType & baseDataType) == 0)
                return false;

            if (RequiresMemberClassDiscrims)
            {
                ObjectClass memberObjectClass = member.MemberClass as ObjectClass;
                if (memberObjectClass == null || memberObjectClass.FindDiscriminativeMembers().Count == 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The implementation of this format for a kind of module, or null.
        /// </summary>
        public Implementation ImplementationFor(ModuleType moduleType)
        {
            foreach (Implementation implementation in Implementations)
                if (implementation.ModuleType == moduleType)
                    return implementation;

            return null;
        }

        #endregion
    }
}
