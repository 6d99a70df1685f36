using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Property
    {
        #region Internal

        /// <summary>
        /// Sets the property of a test object to a random value of its data class; calculated,
        /// read only and object-valued properties are left alone. index is the object's position
        /// in its collection (-1 for a single object) and goes into texts.
        /// </summary>
        internal void SetRandomValue(Persistent target, Random random, int index, bool includeMemberName)
        {
            DataClass dataClass = MemberClass as DataClass;
            if (dataClass == null || IsCalculated || IsReadOnly)
                return;
            object value = dataClass.RandomValue(random, index, includeMemberName ? Utl.TitleCase(FriendlyName) : null);
            if (value != null)
                SetMemberValueFor(target, value);
        }

        #endregion

        #region Public

        public override bool IsCalculated
        {
            get { return !string.IsNullOrEmpty(Calculation); }
        }

        #endregion
    }
}
