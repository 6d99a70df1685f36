/*
 * Holds the target language and layout a form is generated for, and picks the concrete builder for
 * a module type. Only DesktopUi has a builder, DesktopFormBuilder; any other type gets null. The
 * static GenerateCode creates the builder and runs its GenerateCode, which does nothing in this
 * base class.
 */
namespace Ixdevex.Controller
{
	using Ixdevex.UI;

	internal class FormBuilder
	{
		protected Layout layout;
		protected TargetLanguage language;

		internal FormBuilder(TargetLanguage language, Layout layout)
		{
			this.layout = layout;
			this.language = language;
		}

		internal virtual void GenerateCode()
		{
		}

		internal static void GenerateCode(TargetLanguage language, Layout layout, ModuleType sessionType)
		{
			FormBuilder theFormBuilder = CreateFormBuilder(language, layout, sessionType);
			theFormBuilder.GenerateCode();
		}

		internal static FormBuilder CreateFormBuilder(TargetLanguage language, Layout layout, ModuleType sessionType)
		{
			switch (sessionType)
			{
				case ModuleType.DesktopUi:
					return new DesktopFormBuilder(language, layout);
			}

			return null;
		}

		internal Layout Layout
		{
			get
			{
				return this.layout;
			}
		}

		internal TargetLanguage Language
		{
			get
			{
				return this.language;
			}
		}
	}
}
