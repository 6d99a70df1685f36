/*
 * Generates desktop designer code in the target language for a layout, choosing form, lookup,
 * grid, control or tree generation by layout type. Each generator reads any existing designer file
 * to recover its property section and, for forms, hand-added controls. DesktopControlBuilder
 * objects then place the Ixdevex controls and produce statement text, and container properties are
 * merged with the defaults of the matching format implementation before language templates are
 * filled. ReplacePlaceholders swaps ^..^ tokens for style values and for the names and size that
 * the generator has stored in instance fields. Two files are written per layout: the designer file
 * and its companion code file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Ixdevex;
using Ixdevex.UI;

using Utl	= Ixdevex.Utl;

namespace Ixdevex.Controller
{
	internal class DesktopFormBuilder : FormBuilder
	{
		/// <summary>
		/// Appended to the class name to form the designer file name: layout Customer with
		/// extension .cs gives Customer.Designer.cs, while the companion file is Customer.cs.
		/// </summary>
		const string genSuffix = ".Designer";
		/// <summary>
		/// One running counter is passed by reference to every builder and to the grid and tree
		/// property assignments, so all of them advance the same count across the whole layout.
		/// </summary>
		int nextCellStyleObject = 1;
		StringBuilder declarationStatements = new StringBuilder();
		StringBuilder creationStatements = new StringBuilder();
		StringBuilder itemAdditions = new StringBuilder();
		StringBuilder nestedAdditions = new StringBuilder();
		/// <summary>
		/// These are created only in the constructor for Control layouts, which are the only
		/// layouts routed to GenerateControlCode, the sole method that uses them.
		/// </summary>
		StringBuilder menuAdditions;
		StringBuilder toolbarAdditions;
		StringBuilder controlPropertyStatements = new StringBuilder();
		StringBuilder containerPropertyStatements = new StringBuilder();
		StringBuilder gridPropertyStatements = new StringBuilder();
		/// <summary>
		/// These four hold what ReplacePlaceholders writes for ^nm^, ^pn^, ^wd^, ^ht^, ^th^ and
		/// ^gb^, so a generator must set them before it calls ReplacePlaceholders. extraHeight is
		/// set only by GenerateFormCode and stays 0 otherwise.
		/// </summary>
		string className;
		ObjectClass parentClass;
		PSize containerSize;
		int extraHeight;

		internal override void GenerateCode()
		{
			// The Pascal-cased friendly name becomes the class name used for both file names and
			// the ^nm^ token. BuiltIn layouts get the name but no code.
			layout.Name = Utl.PascalCase(layout.FriendlyName);
			switch (layout.LayoutType)
			{
				case LayoutType.Form:
				case LayoutType.Lookup: GenerateFormCode(); break;
				case LayoutType.BuiltIn: break;
				case LayoutType.Grid: GenerateGridCode(); break;
				case LayoutType.Control: GenerateControlCode(); break;
				case LayoutType.Tree: GenerateTreeCode(); break;
			}
		}

		internal DesktopFormBuilder(TargetLanguage language, Layout layout)
			: base(language, layout)
		{
			if (layout.LayoutType == LayoutType.Control)
			{
				menuAdditions = new StringBuilder();
				toolbarAdditions = new StringBuilder();
			}
		}

		/// <summary>
		/// Handles Form and Lookup layouts. It keeps hand-added controls and existing positions
		/// from an earlier designer file, places new Ixdevex controls below them in one column
		/// centred across the form, and sizes the form to fit.
		/// </summary>
		private void GenerateFormCode()
		{
			parentClass = layout.ParentObjectClass;
			className = layout.Name;
			string entity = Utl.TitleCase(parentClass.FriendlyName);
			string objName = parentClass.Name;
			IndexedList<ControlProperty> containerProperties;

			// Set up the Ixdevex form builders
			List<DesktopControlBuilder> builders = new List<DesktopControlBuilder>();
			foreach (Placement ap in layout.Placements)
				if (ap.Format != null)
					builders.Add(new DesktopControlBuilder (ap, language));

			// Look for the ixdevex designer file and parse it
			Module uiModule = parentClass.ParentPackage.DesktopUiModule;
			string devFileName = className + genSuffix + language.CodeFileExtension;
			string genFileName = className + language.CodeFileExtension;
			string devContent = uiModule.ReadItemFile(devFileName);
			// True when a designer file already exists; only then are existing properties and
			// manual controls read back.
			bool mustGenerate = devContent != null;
			string propertiesInput = string.Empty;
			if (mustGenerate)
			{
				string propertySection = language.Snippet("MarkerPropertySection");
				Regex markerExp = new Regex(propertySection, RegexOptions.Singleline);
				Match propertySectionMt = markerExp.Match(devContent);
				// The property-section marker, with its ps group, must match. An existing file
				// without it is rejected rather than overwritten.
				if (!propertySectionMt.Success)
					throw new IxdevexGenerationException("Existing code for layout {0} is badly formed", layout.Name);
				propertiesInput = propertySectionMt.Groups["ps"].Value;
				containerProperties = DesktopControlBuilder.GetControlProperties (language, propertiesInput, language.Snippet("This"));
				// The Size property read from the file is dropped so the old size is not emitted
				// again as an assignment; the size is recomputed below.
				ControlProperty bogus = containerProperties[0, "Size"];
				if (bogus != null)
					containerProperties.Remove (bogus);

				// Bring in the manual (non Ixdevex) controls, pass on the existing properties
				foreach (DesktopControlBuilder builder in builders)
					builder.GetCodeProperties(propertiesInput);
				
				// Each match of the control-creation marker yields a control name (cn) and type
				// (ct). Any name not claimed by an Ixdevex builder, apart from components, becomes
				// a manual builder, so hand-added controls are carried into the regenerated file.
				markerExp = new Regex(language.Snippet("MarkerControlCreate"), RegexOptions.Multiline);
				Match ctlMt = markerExp.Match(devContent);
				while (ctlMt.Success)
				{
					string controlName = ctlMt.Groups["cn"].Value;
					string controlType = ctlMt.Groups["ct"].Value;
					bool isNew = controlName != "components";
					if (isNew) // "components" needs special treatment
						foreach (DesktopControlBuilder builder in builders)
							if (builder.SearchName == controlName)
							{
								isNew = false;
								break;
							}
					if (isNew)
					{
						DesktopControlBuilder manualBuilder = new DesktopControlBuilder(controlName, controlType, language);
						manualBuilder.GetCodeProperties (propertiesInput);
						builders.Add (manualBuilder);
					}
					ctlMt = ctlMt.NextMatch();
				}
			}
			else
				containerProperties = ControlProperty.Collection();

			// Now get the sizing info
			LayoutStyle style = layout.DesignStyle;
			int interfaceDistance		= style.ControlHorizontalSeparation;
			int captionDistance			= style.DefaultCaptionDistance;
			int captionLineHeight		= style.FormTextStyle.TextHeight();
			// A caption placed alongside its control adds no height; otherwise each row also holds
			// a caption line plus the caption gap.
			int captionHeight			= style.DefaultCaptionPosition.IsAlongside() ? 0 : captionLineHeight + captionDistance;
			int lineHeight				= style.ControlVerticalSeparation + captionHeight;

			// Set up position variables
			int widestControl			= 0;
			// Margin for both sides: twice the horizontal separation.
			int maxX					= interfaceDistance * 2;
			int offset					= 0;
			int maxCaptionWidth			= 0;
			int maxControlWidth			= 0;
			int maxNestedWidth			= 0;
			PPoint location				= new PPoint(0, 0);

			// Start by getting the widest control and the most busy location, and by determining the id positioning length
			foreach (DesktopControlBuilder builder in builders)
			{
				// Caption and width maxima come from Ixdevex controls, using their existing bounds
				// when they have any. Manual controls count only through their existing width.
				if (!builder.IsManual)
				{
					maxCaptionWidth = Math.Max(maxCaptionWidth, style.FormTextStyle.TextWidth(builder.Caption));
					int singleSize = builder.HasCurrentBounds ? builder.CurrentBounds.Width : builder.GetControlSize(style).Width;
					if (builder.Format.NestedLayout)
						maxNestedWidth = Math.Max(maxNestedWidth, singleSize);
					else
						maxControlWidth = Math.Max(maxControlWidth, singleSize);
				}
				else if (builder.HasCurrentBounds)
					maxControlWidth = Math.Max(maxControlWidth, builder.CurrentBounds.Width);
				// location ends up at the right-most and lowest existing edge, so newly placed
				// controls go beneath anything already positioned.
				if (builder.HasCurrentBounds)
				{
					location.X = Math.Max(location.X, builder.CurrentBounds.Right);
					int bottom = builder.CurrentBounds.Bottom;
					if (style.DefaultCaptionPosition == CaptionPosition.Below)
						bottom += captionHeight;
					location.Y = Math.Max(location.Y, bottom);
				}
			}

			// Process the control placements and set the running totals according to the caption position
			switch (style.DefaultCaptionPosition)
			{
				// Above and Below centre the control column: with widest 180 and control width 100
				// it starts at x 40. Above leaves a full row for the caption, while Below adds
				// only the vertical separation.
				case CaptionPosition.Above:
					widestControl = maxX + Math.Max(maxNestedWidth, maxControlWidth);
					widestControl = Math.Max (widestControl, location.X + interfaceDistance);
					location = new PPoint((widestControl - maxControlWidth)/2, location.Y + lineHeight);
					break;
				case CaptionPosition.Below:
					widestControl = maxX + Math.Max(maxNestedWidth, maxControlWidth);
					widestControl = Math.Max (widestControl, location.X + interfaceDistance);
					location = new PPoint((widestControl - maxControlWidth)/2, location.Y + style.ControlVerticalSeparation);
					break;
				// FarAligned, also the default, puts captions left of the control column. Example:
				// separation 8 gives maxX 16. Control width 100, caption width 60 and caption
				// distance 4 then give offset 164 and widest 180, so the column starts at (180 -
				// 164)/2 + 60 + 4 = 72.
				case CaptionPosition.FarAligned:
				default:
					offset = maxControlWidth + maxCaptionWidth + captionDistance;
					widestControl = maxX + Math.Max(maxNestedWidth, offset);
					widestControl = Math.Max (widestControl, location.X + interfaceDistance);
					location = new PPoint((widestControl - offset)/2 + maxCaptionWidth + captionDistance, location.Y + lineHeight);
					break;
				case CaptionPosition.CloseAligned:
					// The caption gap is widened to the widest caption, so every control starts at
					// the same x.
					captionDistance = Math.Max(captionDistance, maxCaptionWidth);
					offset = maxControlWidth + captionDistance;
					widestControl = maxX + Math.Max(maxNestedWidth, offset);
					widestControl = Math.Max (widestControl, location.X + interfaceDistance);
					location = new PPoint((widestControl - offset)/2 + captionDistance, location.Y + lineHeight);
					break;
			}
			// The width computed before placement becomes the default width; the default size is
			// measured after placement.
			layout.DefaultWidth = widestControl;

			// Now process each control
			foreach (DesktopControlBuilder builder in builders)
				builder.AddControl(ref nextCellStyleObject, ref location);

			// Get the overall size
			location = DesktopControlBuilder.MaxLocation(builders);
			extraHeight = layout.LayoutType.ExtraHeight();
			widestControl = location.X + interfaceDistance;
			int tallestControl = location.Y + lineHeight + extraHeight;
			containerSize = new PSize(widestControl, tallestControl);
			layout.DefaultSize = containerSize;

			// Now get the statements
			foreach (DesktopControlBuilder builder in builders)
			{
				creationStatements.Append(builder.CreationStatements);
				controlPropertyStatements.Append(builder.PropertyStatements);
				itemAdditions.Append (builder.ListAddition);
				declarationStatements.Append(builder.DeclarationStatements);
			}
			
			// Get the format implementations for the current language
			string	layoutFormatName = layout.LayoutType == LayoutType.Lookup ? "Lookup Layout" : "Form Layout";
			// Formats are looked up by name, so a Lookup layout takes its default container
			// properties and base type from the Lookup Layout format's desktop implementation.
			Format layoutFormat = The.Domain.Formats[0, layoutFormatName];
			Implementation layoutImp = layoutFormat.ImplementationFor(ModuleType.DesktopUi);
			// The format's default properties are merged into those read from the file, and each
			// result then becomes an assignment on the This snippet.
			ControlProperty.MergeProperties(language, layoutImp.ControlProperties, containerProperties);

			foreach (ControlProperty prop in containerProperties)
				prop.DesktopAssignment(containerPropertyStatements, language, language.Snippet("This"));

			// And the code
			string template = language.Snippet("TemplateFormFile");
			// The argument order must follow the template's numbered slots: creation, property,
			// item-addition, container-property and then declaration statements.
			string content =  Utl.Format (template,
				uiModule.Name, className, creationStatements.ToString(), controlPropertyStatements.ToString(),
				itemAdditions.ToString(), containerPropertyStatements.ToString(), declarationStatements.ToString());
			content = ReplacePlaceholders (style, content);
			string devTemplate = language.Snippet("TemplateDevFormFile");
			string devCpContent = Utl.Format (devTemplate, uiModule.Name, className, layoutImp.TypeName);
			// The companion file receives the class shell naming the implementation type. The
			// designer file receives the generated code and names the companion file as its second
			// argument.
			uiModule.WriteItemFile (genFileName, null, devCpContent, false);
			uiModule.WriteItemFile (devFileName, genFileName, content, true);
		}
		
		/// <summary>
		/// Builds a grid layout. Each non-nested placement becomes a comma-separated entry in
		/// itemAdditions, while nested layouts go to nestedAdditions. Grid properties are read and
		/// emitted against This plus .ixdevexGrid.
		/// </summary>
		private void GenerateGridCode()
		{
			LayoutStyle style = layout.DesignStyle;
			parentClass = layout.ParentObjectClass;
			className = layout.Name;
			string objName = parentClass.TargetTypeName;
			IndexedList<ControlProperty> containerProperties;
			IndexedList<ControlProperty> gridProperties;

			// Set up the Ixdevex form builders
			List<DesktopControlBuilder> builders = new List<DesktopControlBuilder>();
			bool hasNestedLayouts = false;
			foreach (Placement ap in layout.Placements)
				if (ap.Format != null)
				{
					builders.Add(new DesktopControlBuilder (ap, language));
					if (ap.Format.NestedLayout)
						hasNestedLayouts = true;
				}

			// Look for the ixdevex designer file and parse it
			Module uiModule = parentClass.ParentPackage.DesktopUiModule;
			string devFileName = className + genSuffix + language.CodeFileExtension;
			string genFileName = className + language.CodeFileExtension;
			string devContent = uiModule.ReadItemFile(devFileName);
			bool mustGenerate = devContent != null;
			string propertiesInput = string.Empty;
			bool hasWidth = false;
			if (mustGenerate)
			{
				string propertySection = language.Snippet("MarkerPropertySection");
				Regex markerExp = new Regex(propertySection, RegexOptions.Singleline);
				Match propertySectionMt = markerExp.Match(devContent);
				if (!propertySectionMt.Success)
					throw new IxdevexGenerationException("Existing code for layout {0} is badly formed", layout.Name);
				propertiesInput = propertySectionMt.Groups["ps"].Value;
				containerProperties = DesktopControlBuilder.GetControlProperties (language, propertiesInput, language.Snippet("This"));
				gridProperties = DesktopControlBuilder.GetControlProperties (language, propertiesInput, language.Snippet("This") + ".ixdevexGrid");
				// FindSize may fill containerSize from the existing properties. Its result reports
				// whether a width was found, and a found width stops the column widths being
				// summed below.
				hasWidth = ControlProperty.FindSize (containerProperties, language, ref containerSize);
				// Bring in the manual (non Ixdevex) controls, pass on the existing properties
				foreach (DesktopControlBuilder builder in builders)
					builder.GetCodeProperties(propertiesInput);
			}
			else
			{
				containerProperties = ControlProperty.Collection();
				gridProperties = ControlProperty.Collection();
				// A new grid starts 0 wide and 200 high; the width then grows by each column's
				// existing width.
				containerSize = new PSize(0, 200);
			}
			
			// Process the control placements
			PPoint location = new PPoint(0, containerSize.Height);
			foreach (DesktopControlBuilder builder in builders)
				builder.AddControl(ref nextCellStyleObject, ref location);
			containerSize.Height = location.Y;

			// Now get the statements
			foreach (DesktopControlBuilder builder in builders)
			{
				creationStatements.Append(builder.CreationStatements);
				controlPropertyStatements.Append(builder.PropertyStatements);
				declarationStatements.Append(builder.DeclarationStatements);
				if (builder.Format.NestedLayout)
				{
					nestedAdditions.Append (builder.ListAddition); // This is specific added to either child columns or nested layouts
				}
				else
				{
					// Entries are joined with ", ", so columns A and B give "A, B".
					if (itemAdditions.Length > 0)
						itemAdditions.Append (", ");
					itemAdditions.Append (builder.ListAddition);
					if (!hasWidth && builder.HasCurrentBounds)
						containerSize.Width += builder.CurrentBounds.Width;
				}
			}
			
			// Get the format implementations for the current language
			Format activeGridFormat = The.Domain.Formats[0, "Grid Layout"];
			Implementation layoutImp = activeGridFormat.ImplementationFor(ModuleType.DesktopUi);
			ControlProperty.MergeProperties(language, layoutImp.ControlProperties, containerProperties);
			Format activeCtlFormat = The.Domain.Formats[0, "Grid"];
			Implementation ctlImp = activeCtlFormat.ImplementationFor(ModuleType.DesktopUi);
			ControlProperty.MergeProperties(language, ctlImp.ControlProperties, gridProperties);
	
			// When any nested layout is present, the Dock property is removed from the grid
			// properties, so neither a read nor a merged Dock value is emitted.
			if (hasNestedLayouts)
			{
				ControlProperty prop = gridProperties["Dock"];
				if (prop != null)
					gridProperties.Remove(prop);
			}

			foreach (ControlProperty prop in containerProperties)
				prop.DesktopAssignment(containerPropertyStatements, language, language.Snippet("This"));

			// Grid property assignments may also append creation statements and advance the shared
			// counter.
			foreach (ControlProperty prop in gridProperties)
				prop.DesktopAssignment(gridPropertyStatements, language, language.Snippet("This") + ".ixdevexGrid", creationStatements, ref nextCellStyleObject);
			
			// And the code
			layout.DefaultSize = containerSize;
			string template = language.Snippet("TemplateGridFile");
			string content =  Utl.Format (template,
				uiModule.Name, className, creationStatements.ToString(), nestedAdditions.ToString(), gridPropertyStatements.ToString(), 
				itemAdditions.ToString(), controlPropertyStatements.ToString(), objName, containerPropertyStatements.ToString(),
				declarationStatements.ToString());
			content = ReplacePlaceholders (style, content);
			string devTemplate = language.Snippet("TemplateDevFormFile");
			string devCpContent = Utl.Format (devTemplate, uiModule.Name, className, layoutImp.TypeName);
			uiModule.WriteItemFile (genFileName, null, devCpContent, false);
			uiModule.WriteItemFile (devFileName, genFileName, content, true);
		}
		
		/// <summary>
		/// Builds a tree layout without control builders. Container properties and the This plus
		/// .pTreeView properties are read, merged with the Tree Layout and Tree format defaults,
		/// and emitted. A new tree defaults to 200 by 400.
		/// </summary>
		private void GenerateTreeCode()
		{
			LayoutStyle style = layout.DesignStyle;
			parentClass = layout.ParentObjectClass;
			className = layout.Name;
			string objName = parentClass.TargetTypeName;
			IndexedList<ControlProperty> containerProperties;
			IndexedList<ControlProperty> treeProperties;

			// Process tree controls here rather than in DesktopControlBuilder as it's a fixed (non case by case) behaviour.
			
			// Look for the ixdevex designer file and parse it
			Module uiModule = parentClass.ParentPackage.DesktopUiModule;
			string devFileName = className + genSuffix + language.CodeFileExtension;
			string genFileName = className + language.CodeFileExtension;
			string devContent = uiModule.ReadItemFile(devFileName);
			bool mustGenerate = devContent != null;
			string propertiesInput = string.Empty;
			bool hasWidth = false;
			if (mustGenerate)
			{
				string propertySection = language.Snippet("MarkerPropertySection");
				Regex markerExp = new Regex(propertySection, RegexOptions.Singleline);
				Match propertySectionMt = markerExp.Match(devContent);
				if (!propertySectionMt.Success)
					throw new IxdevexGenerationException("Existing code for layout {0} is badly formed", layout.Name);
				propertiesInput = propertySectionMt.Groups["ps"].Value;
				containerProperties = DesktopControlBuilder.GetControlProperties (language, propertiesInput, language.Snippet("This"));
				treeProperties = DesktopControlBuilder.GetControlProperties (language, propertiesInput, language.Snippet("This") + ".pTreeView");
				hasWidth = ControlProperty.FindSize (containerProperties, language, ref containerSize);
			}
			else
			{
				containerProperties = ControlProperty.Collection();
				treeProperties = ControlProperty.Collection();
				containerSize = new PSize(200, 400);
			}
			
			// Get the format implementations for the current language
			Format layoutFormat = The.Domain.Formats[0, "Tree Layout"];
			Implementation layoutImp = layoutFormat.ImplementationFor(ModuleType.DesktopUi);
			ControlProperty.MergeProperties(language, layoutImp.ControlProperties, containerProperties);
			Format activeCtlFormat = The.Domain.Formats[0, "Tree"];
			Implementation ctlImp = activeCtlFormat.ImplementationFor(ModuleType.DesktopUi);
			ControlProperty.MergeProperties(language, ctlImp.ControlProperties, treeProperties);
			
			foreach (ControlProperty prop in containerProperties)
				prop.DesktopAssignment(containerPropertyStatements, language, language.Snippet("This"));

			foreach (ControlProperty prop in treeProperties)
				prop.DesktopAssignment(controlPropertyStatements, language, language.Snippet("This") + ".pTreeView", creationStatements, ref nextCellStyleObject);

			// And the code
			layout.DefaultSize = containerSize;
			string template = language.Snippet("TemplateTreeFile");
			string content =  Utl.Format (template, uiModule.Name, className, controlPropertyStatements.ToString(), containerPropertyStatements.ToString());
			content = ReplacePlaceholders (style, content);
			string devTemplate = language.Snippet("TemplateDevTreeFile");
			string devCpContent = Utl.Format (devTemplate, uiModule.Name, className, layoutImp.TypeName);
			uiModule.WriteItemFile (genFileName, null, devCpContent, false);
			uiModule.WriteItemFile (devFileName, genFileName, content, true);
		}		
		
		/// <summary>
		/// Builds the layout that holds menus and toolbars. Top-level builders are sorted into menu
		/// or toolbar lists by their format name.
		/// </summary>
		private void GenerateControlCode()
		{
			LayoutStyle style = layout.DesignStyle;
			parentClass = layout.ParentObjectClass;
			className = layout.Name;
			string objName = parentClass.Name;

			// Set up the Ixdevex form builders
			List<DesktopControlBuilder> builders = new List<DesktopControlBuilder>();
			List<DesktopControlBuilder> nestedBuilders = new List<DesktopControlBuilder>();
			Module uiModule = parentClass.ParentPackage.DesktopUiModule;
			Module dataModule = parentClass.ParentPackage.Model;
			foreach (Placement ap in layout.Placements)
				if (ap.Format != null)
				{
					OperationGroup parentGroup = ap.Member as OperationGroup;
					DesktopControlBuilder cBuilder = new DesktopControlBuilder (ap, language);
					// An operation group whose parent is also an operation group becomes a nested
					// builder, to be attached under a top-level builder below.
					if (parentGroup != null && parentGroup.Parent is OperationGroup)
						nestedBuilders.Add (cBuilder);
					else
						builders.Add (cBuilder);
				}
			// Sort out parent / child menu relationships here
			foreach (DesktopControlBuilder nested in nestedBuilders)
				foreach (DesktopControlBuilder top in builders)
					if (object.ReferenceEquals (top.Member, ((Persistent)(nested.Member)).Parent))
					{
						// A nested builder joins the first top-level builder whose member is the
						// very object that is its parent. A nested builder with no such match is
						// attached nowhere and produces no statements here.
						top.AddChildBuilder (nested);
						break;
					}

			// Look for the ixdevex designer file and parse it
			string devFileName = className + genSuffix + language.CodeFileExtension;
			string genFileName = className + language.CodeFileExtension;
			string devContent = uiModule.ReadItemFile(devFileName);
			bool mustGenerate = devContent != null;
			string propertiesInput = string.Empty;
			// Only existing property values are read back; unlike forms, controls added by hand to
			// the designer file are not collected.
			if (mustGenerate)
			{
				string propertySection = language.Snippet("MarkerPropertySection");
				Regex markerExp = new Regex(propertySection, RegexOptions.Singleline);
				Match propertySectionMt = markerExp.Match(devContent);
				if (!propertySectionMt.Success)
					throw new IxdevexGenerationException("Existing code for layout {0} is badly formed", layout.Name);
				propertiesInput = propertySectionMt.Groups["ps"].Value;
				// Pass on the existing properties
				foreach (DesktopControlBuilder builder in builders)
					builder.GetCodeProperties(propertiesInput);
			}

			// Get the column layout sizes
			PPoint location = new PPoint(0, 0);
			foreach (DesktopControlBuilder builder in builders)
				builder.AddControl(ref nextCellStyleObject, ref location);

			// Now get the statements
			foreach (DesktopControlBuilder builder in builders)
			{
				creationStatements.Append(builder.CreationStatements);
				controlPropertyStatements.Append(builder.PropertyStatements);
				declarationStatements.Append(builder.DeclarationStatements);
				string modName = builder.FormatName;
				string stuff = builder.ListAddition;
				// Builders with any other format name contribute creation, property and
				// declaration statements but no list entry.
				if (modName == "Toolbar buttons")
				{
					if (toolbarAdditions.Length > 0)
						toolbarAdditions.Append (", ");
					toolbarAdditions.Append (stuff);
				}
				else if (modName == "Menu")
				{
					if (menuAdditions.Length > 0)
						menuAdditions.Append (", ");
					menuAdditions.Append (stuff);
				}
			}
			
			// And the code
			string template = language.Snippet("TemplateControlsFile");
			string content =  Utl.Format (template, uiModule.Name, className, creationStatements.ToString(), controlPropertyStatements.ToString(),
				menuAdditions.ToString(), toolbarAdditions.ToString(), declarationStatements.ToString());
			content = ReplacePlaceholders (style, content);
			string devTemplate = language.Snippet("TemplateDevControlsFile");
			string devCpContent = Utl.Format (devTemplate, uiModule.Name, className);
			// The companion template takes no type name. The flag passed with it is true only when
			// the module does not yet contain the designer file.
			bool createDev = !uiModule.ContainsItem (devFileName);
			uiModule.WriteItemFile (genFileName, null, devCpContent, createDev);
			uiModule.WriteItemFile (devFileName, genFileName, content, true);
		}

		/// <summary>
		/// Copies the input, replacing each four-character token such as ^wd^ with a style value or
		/// a field set by the generator, and ^true^, ^false^, ^null^ and ^this^ with the language's
		/// own snippets. A ^ that starts no known token is copied unchanged, and scanning resumes
		/// at the next character.
		/// </summary>
		internal string ReplacePlaceholders (LayoutStyle style, string input)
		{
			TextStyle mainStyle = style.FormTextStyle;
			TextStyle dataStyle = style.DataTextStyle;
			TextStyle titleStyle = style.TitleTextStyle;

			// The buffer starts at twice the input length because replacements can be longer than
			// their tokens.
			StringBuilder output = new StringBuilder (input.Length * 2);
			string bTrue = language.BoolLiteral(true);
			string bFalse = language.BoolLiteral(false);
			string nullLiteral = language.NullLiteral();
			string self = language.Snippet("This");

			for (int ix = 0; ix < input.Length; ix++)
			{
				char c = input[ix];
				if (c != '^')
					output.Append (c);
				else
				{
					string probe = input.Substring(ix, 4);
					// This is the token length minus one, because the loop adds one more: ^wd^
					// skips 3 + 1 = 4 characters, and ^true^ sets 5 to skip all 6.
					int increment = 3;
					switch (probe)
					{
						case "^wb^": output.Append (mainStyle.BackgroundColour.ColorExpression); break;
						case "^wf^": output.Append (mainStyle.ForegroundColour.ColorExpression); break;
						case "^wn^": output.Append (mainStyle.Font.FontFamilyName); break;
						case "^wp^": output.Append (mainStyle.Font.FontSize); break;
						case "^ws^": output.Append (mainStyle.Font.FontStyleExpression); break;
						case "^db^": output.Append (dataStyle.BackgroundColour.ColorExpression); break;
						case "^df^": output.Append (dataStyle.ForegroundColour.ColorExpression); break;
						case "^dn^": output.Append (dataStyle.Font.FontFamilyName); break;
						case "^dp^": output.Append (dataStyle.Font.FontSize); break;
						case "^ds^": output.Append (dataStyle.Font.FontStyleExpression); break;
						case "^tb^": output.Append (titleStyle.BackgroundColour.ColorExpression); break;
						case "^tf^": output.Append (titleStyle.ForegroundColour.ColorExpression); break;
						case "^tn^": output.Append (titleStyle.Font.FontFamilyName); break;
						case "^tp^": output.Append (titleStyle.Font.FontSize); break;
						case "^ts^": output.Append (titleStyle.Font.FontStyleExpression); break;
						// Half separations: a horizontal separation of 8 gives 4. ^bs^ gives the
						// full vertical separation.
						case "^hs^": output.Append (style.ControlHorizontalSeparation / 2); break;
						case "^vs^": output.Append (style.ControlVerticalSeparation / 2); break;
						case "^bs^": output.Append (style.ControlVerticalSeparation); break;
						case "^cd^": output.Append (style.DefaultCaptionDistance); break;
						case "^cp^": output.Append (style.DefaultCaptionPosition.Ordinal); break;
						case "^tv^": output.Append (style.TitleVisibility.Ordinal); break;
						case "^bt^": output.Append (style.SubformBorderType.Ordinal); break;
						case "^nm^": output.Append (className); break;
						case "^pn^": output.Append (parentClass.FullyQualifiedName); break;
						case "^wd^": output.Append (containerSize.Width); break;
						case "^ht^": output.Append (containerSize.Height); break;
						// The height plus one title line: 300 with a title line height of 16 gives
						// 316.
						case "^th^": output.Append (containerSize.Height + titleStyle.Font.TextLineHeight()); break;
						case "^gb^": output.Append (extraHeight); break;
						case "^xx^":
						case "^yy^": output.Append ('0'); break;
						// The four-character prefix only selects a candidate. If the full word
						// does not follow, increment 0 makes the ^ plain text.
						case "^tru": if (input.Substring(ix, 6) == "^true^") {output.Append (bTrue); increment = 5;} else increment = 0; break;
						case "^fal": if (input.Substring(ix, 7) == "^false^") {output.Append (bFalse); increment = 6;} else increment = 0; break;
						case "^nul": if (input.Substring(ix, 6) == "^null^") {output.Append (nullLiteral); increment = 5;} else increment = 0; break;
						case "^thi": if (input.Substring(ix, 6) == "^this^") {output.Append (self); increment = 5;} else increment = 0; break;
						default: increment = 0; break;
					}
					if (increment == 0 )
						output.Append (c);
					else
						ix += increment;
				}
			}

			return output.ToString();
		}
	}
}
