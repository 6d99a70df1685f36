/*
 * A check-box column that, when its grid binds, finds its member on the bound list's class by
 * DataPropertyName and, for a DataClass member, takes that class's target type as its value type.
 * Edits need no extra handling and always validate.
 */
using System;
using System.Windows.Forms;
using Ixdevex;

namespace Ixdevex.UI.Desktop
{
	public class PGridCheckBoxColumn : DataGridViewCheckBoxColumn, IPGridColumn
	{
		Member columnMember;
		DataClass dataClass;

		public PGridCheckBoxColumn()
		{
		}

		public void SetBindings(PGrid pGrid)
		{
			IIxdevexList dlist = (IIxdevexList)((BindingSource)pGrid.DataSource).DataSource;
			columnMember = dlist.Class.FindMember(0, DataPropertyName);
			dataClass = columnMember.MemberClass as DataClass;
			if (dataClass != null) ValueType = dataClass.TargetType;
		}

		public void BeginEdit(DataGridViewCell cell)
		{
		}

		public void EndEdit(DataGridViewCell cell)
		{
		}

		public bool Validating(DataGridViewCell cell)
		{
			return true;
		}
	}
}
