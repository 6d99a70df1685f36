	/*
	 * Copies a layout style under a new, unused name, adds the copy to the domain's style list and
	 * shows it.
	 */
	using Ixdevex;
	using Ixdevex.UI;
	using System;

namespace Ixdevex.Controller
{
	public static class LayoutStyleOperations
	{
		public static ExecutionResult ExecuteCopyStyle(Execution execution)
		{
			var theStyle = execution.Target as LayoutStyle;
			if (theStyle == null)
				return ExecutionResult.NoActionResult;

			var newStyle = new LayoutStyle();
			newStyle.CopyFrom(theStyle);
			// The four text styles are copied one by one into the new style's own text style
			// objects, alongside the CopyFrom of the style itself.
			newStyle.DataTextStyle.CopyFrom(theStyle.DataTextStyle);
			newStyle.FormTextStyle.CopyFrom(theStyle.FormTextStyle);
			newStyle.TitleTextStyle.CopyFrom(theStyle.TitleTextStyle);
			newStyle.MenuTextStyle.CopyFrom(theStyle.MenuTextStyle);

			// find unused name
			Int32 index = 2;
			String newName;
			IndexedList<LayoutStyle> layoutStyles = The.Domain.LayoutStyles;
			// Suffixes count up from 2 until a name is free: copying 'Plain' gives 'Plain(2)', or
			// 'Plain(3)' if 'Plain(2)' already exists.
			do
			{
				newName = String.Format("{0}({1})", theStyle.Name, index++);
			}
			while (layoutStyles[newName] != null);

			newStyle.Name = newName;
			layoutStyles.Add(newStyle);

			execution.UI.Show(newStyle);
			return ExecutionResult.CommitResult;
		}
	}
}
