namespace Ixdevex
{
	/// <summary>
	/// Indicates how the UI should react to a method click.
	/// This is Readonly.
	/// </summary>
	public class OperationPresence
	{
		/// <summary>
		/// Indicates the Visibility part of the Operation's state.
		/// </summary>
		public enum Visibility {Invisible, Disabled, Enabled};

		/// <summary>
		/// The invisible OperationPresence. Assign this to remove the menu item altogether.
		/// </summary>
		public static readonly OperationPresence Invisible
			= new OperationPresence(Visibility.Invisible, null);

		/// <summary>
		/// The disabled OperationPresence. Assign this to disable the menu item.
		/// </summary>
		public static readonly OperationPresence OperationDisabled
			= new OperationPresence(Visibility.Disabled, null);

		/// <summary>
		/// The enabled OperationPresence. Assign this to enable the menu item.
		/// </summary>
		public static readonly OperationPresence OperationEnabled
			= new OperationPresence(Visibility.Enabled, null);

		private Visibility visibility;
		private string tooltip;

		/// <summary>
		/// Construct an OperationPresence object explicitly.
		/// </summary>
		/// <param name="visibility">The menu item visibility.</param>
		/// <param name="tooltip">The explanation text, or null.</param>
		/// <remarks>If visibility is Disabled or Invisible the 'tooltip' should be used to explain why.</remarks>
		public OperationPresence(Visibility visibility, string tooltip)
		{
			this.visibility = visibility;
			this.tooltip = tooltip;
		}

		/// <summary>
		/// Construct an Enabled OperationPresence object with tooltip.
		/// </summary>
		/// <param name="tooltip">The explanation text, or null.</param>
		/// <remarks>If this is null, the action will merely be enabled.
		/// If the tooltip is not null, it is enabled with explanation.</remarks>
		public static OperationPresence Enabled(string tooltip)
		{
			return new OperationPresence(Visibility.Enabled, tooltip);
		}

		/// <summary>
		/// Construct a Disabled OperationPresence object with tooltip.
		/// </summary>
		/// <param name="tooltip">The explanation text. This must not be null.</param>
		public static OperationPresence Disabled(string tooltip)
		{
			return new OperationPresence(Visibility.Disabled, tooltip);
		}

		/// <summary>
		/// Indicates whether the item shows or is hidden (invisible)
		/// </summary>
		public bool IsVisible
		{
			get { return visibility != Visibility.Invisible; }
		}

		/// <summary>
		/// Indicates whether the item is enabled or disabled.
		/// </summary>
		public bool IsEnabled
		{
			get { return visibility == Visibility.Enabled; }
		}


		/// <summary>
		/// Allows the OperationPresence to be used as a three-state boolean.
		/// </summary>
		public Visibility OperationVisibility
		{
			get { return visibility; }
		}

		/// <summary>
		/// The string that may be displayed in a tooltip when this action is disabled, or null.
		/// </summary>
		/// <remarks>
		/// This should be null when IsEnabled is true.
		/// When IsEnabled is false, it should resolve to a non-null string.
		/// </remarks>
		public string Tooltip
		{
			get { return tooltip; }
		}
	}
}
