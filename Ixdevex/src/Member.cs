using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Member : IMetaReferable
    {
        #region Internal

        /// <summary>
        /// The comment lines for the member's generated code, made from its summary and remarks
        /// by the target language's snippets "CommentSummary" and "CommentRemarks" (parameter 0:
        /// the text); empty text gives no line.
        /// </summary>
        internal string ConstructComments(TargetLanguage lang)
        {
            string comments = string.Empty;
            if (!string.IsNullOrEmpty(Summary))
                comments += Utl.Format(lang.Snippet("CommentSummary"), Summary);
            if (!string.IsNullOrEmpty(Remarks))
                comments += Utl.Format(lang.Snippet("CommentRemarks"), Remarks);
            return comments;
        }

        #endregion

        #region Public

        /// <summary>
        /// The class whose member this is; for a nested operation group, that of its outer group.
        /// </summary>
        public ObjectClass ParentObjectClass
        {
            get
            {
                Member outer = Parent as Member;
                return outer != null ? outer.ParentObjectClass : Parent as ObjectClass;
            }
        }

        /// <summary>
        /// The class of the member's values when they are objects, else null.
        /// </summary>
        public ObjectClass MemberObjectClass
        {
            get { return MemberClass as ObjectClass; }
        }

        public bool IsObjectMember
        {
            get { return MemberClass is ObjectClass; }
        }

        public bool IsDataMember
        {
            get { return MemberClass is DataClass; }
        }

        /// <summary>
        /// True if the member refers to objects owned elsewhere rather than owning them.
        /// </summary>
        public bool IsAssociated
        {
            get { return FlagSet.AllSet(FlagSet.Associated); }
        }

        public bool IsReadOnly
        {
            get { return FlagSet.AllSet(FlagSet.ReadOnly); }
        }

        /// <summary>
        /// True if the member's value is calculated rather than held.
        /// </summary>
        public virtual bool IsCalculated
        {
            get { return false; }
        }

        /// <summary>
        /// The name of the member's field in generated code: the name in camel case.
        /// </summary>
        public string FieldName
        {
            get { return Utl.UnProper(Name); }
        }

        /// <summary>
        /// The name of the member's column in the rows read for its class: "Class_field".
        /// </summary>
        public string ColumnName
        {
            get { return ParentObjectClass.Name + "_" + FieldName; }
        }

        public object GetMemberValueFor(Persistent target)
        {
            return target.GetMemberValue(Slot);
        }

        public void SetMemberValueFor(Persistent target, object value)
        {
            target.SetMemberValue(Slot, value);
        }

        public Persistent GetMemberSingleValueFor(Persistent target)
        {
            return (Persistent)target.GetMemberValue(Slot);
        }

        public IIxdevexList GetMemberCollectionValueFor(Persistent target)
        {
            return (IIxdevexList)target.GetMemberValue(Slot);
        }

        #endregion

        #region IMetaReferable Implementation

        public void BuildNames(List<string> names)
        {
            ((IMetaReferable)Parent).BuildNames(names);
            names.Add("M" + Name);
        }

        public virtual IMetaReferable DeReferenceSection(string nameSection)
        {
            throw new IxdevexDeReferenceException(null, "Member", Name);
        }

        #endregion
    }
}
