/*
 * Builds desktop UI control code as text from layout placements. ControlBuilder holds a placement,
 * target language and format, plus a tree of child builders that foreach walks.
 * DesktopControlBuilder works out a control name and type, and for an operation group it creates
 * one child per operation visible in the format. GetCodeProperties reads existing property
 * assignments from class code with a regex. AddControl then recurses into the children, merges
 * default properties and appends declaration, creation, property and list-add text into string
 * builders. It replaces caret placeholders with bounds, captions and similar values, and moves the
 * shared ref location down as it places new controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixdevex;
using Ixdevex.UI;

namespace Ixdevex.Controller
{
	[DebuggerDisplay("ControlBuilder {placement.NominativeText}")]
	internal abstract class ControlBuilder : IEnumerable<ControlBuilder>
	{
		/// <summary>
		/// Null for manual builders and for operation children, so members that read it fall back
		/// to defaults.
		/// </summary>
		private Placement placement;
		private TargetLanguage language;
		private Format format;
		/// <summary>
		/// Set only by the operation-child constructor, together with opOrGroup.
		/// </summary>
		private ControlBuilder parentBuilder;
		private List<ControlBuilder> childBuilders;
		private Persistent opOrGroup;

		internal ControlBuilder(Placement placement, TargetLanguage language)
		{
			this.placement = placement;
			this.language = language;
			// The format is copied once here; the operation-child constructor takes its format
			// from the parent's format OperationFormat instead.
			this.format = placement.Format;
		}

		internal ControlBuilder(TargetLanguage language)
		{
			// Manual builders have no placement and no format.
			this.placement = null;
			this.language = language;
		}

		internal ControlBuilder(DesktopControlBuilder parentBuilder, Persistent opOrGroup)
		{
			this.placement = null;
			this.parentBuilder = parentBuilder;
			this.opOrGroup = opOrGroup;
			this.language = parentBuilder.language;
			this.format = parentBuilder.format.OperationFormat;
		}
		
		internal TargetLanguage Language
		{
			get { return language; }
		}

		internal Format Format
		{
			get { return format; }
		}

		internal Operation Operation
		{
			// Null unless this builder was created for an Operation.
			get { return opOrGroup as Operation; }
		}

		internal Member Member
		{
			get { return placement == null ? null : placement.Member; }
		}

		internal Format GeneratedFormat
		{
			get { return placement == null ? null : placement.GeneratedFormat; }
			// Writes are ignored when there is no placement.
			set { if (placement != null) placement.GeneratedFormat = value; }
		}

		internal Layout ParentLayout
		{
			// Operation children ask their parent, so the value comes from the root builder's
			// placement.
			get { return parentBuilder != null ? parentBuilder.ParentLayout : placement.ParentLayout; }
		}

		internal string Caption
		{
			// An operation child uses the operation's nominative text instead of a placement
			// caption.
			get { return parentBuilder != null ? opOrGroup.NominativeText : placement.Caption; }
		}

		internal int Order
		{
			get { return placement == null ? 0 : placement.Order; }
		}

		internal bool HasChildBuilders
		{
			get { return childBuilders != null && childBuilders.Count > 0; }
		}

		internal void AddChildBuilder(ControlBuilder builder)
		{
			// Created on first use, so builders without children keep a null list.
			if (childBuilders == null) childBuilders = new List<ControlBuilder>();
			childBuilders.Add(builder);
		}

		internal PSize GetControlSize(LayoutStyle style)
		{
			return placement == null ? PSize.Empty : placement.GetControlSize(style);
		}

		#region IEnumerable<ControlBuilder> Members

		public IEnumerator<ControlBuilder> GetEnumerator()
		{
			// Yields nothing when no child was ever added.
			if (childBuilders != null) foreach (ControlBuilder childBuilder in childBuilders) yield return childBuilder;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}

	internal class DesktopControlBuilder : ControlBuilder
	{
		/// <summary>
		/// Subtracted once per attached button, so a 200-wide "nal" control becomes 154 wide.
		/// </summary>
		internal const int AttachedButtonWidth = 23;
		
		private Implementation	implementation;
		private bool			isManual;
		private bool			readOnly;
		private string			name;
		private string			searchName;
		private string			typeName;

		internal string Name { get { return name; } }

		internal string SearchName { get { return searchName; } }

		private IndexedList<ControlProperty> codeProperties;

		private bool hasCurrentBounds;
		private PRectangle currentBounds;

		private StringBuilder creationStatements;
		private StringBuilder propertyStatements;
		private StringBuilder declarationStatements;
		private StringBuilder listAddition;
		
		internal string CreationStatements { get { return creationStatements.ToString(); } }
		internal string PropertyStatements { get { return propertyStatements.ToString(); } }
		internal string DeclarationStatements { get { return declarationStatements.ToString(); } }
		internal string ListAddition { get { return listAddition.ToString(); } }

		internal string FormatName { get { return Format.Name; } }
		internal bool HasCurrentBounds { get { return hasCurrentBounds; } }
		internal PRectangle CurrentBounds { get { return currentBounds; } }
		internal bool IsManual { get { return isManual; } }

		internal DesktopControlBuilder(Placement placement, TargetLanguage language) : base(placement, language)
		{
			this.implementation = Format.ImplementationFor(ModuleType.DesktopUi);
			this.isManual = false;
			this.readOnly = placement.ReadOnly;
			// The member name is used when there is one; otherwise the caption is Pascal-cased.
			// Either way it follows the implementation's prefix.
			this.name = implementation.NamePrefix + (Member == null ? Utl.PascalCase(Caption) : Member.Name);
			// Nested layouts use the sub-layout's type name rather than the implementation's type
			// name.
			this.typeName = Format.NestedLayout ? placement.SubLayout.TypeName(ModuleType.DesktopUi) : implementation.TypeName;
			this.propertyStatements = new StringBuilder();
			this.creationStatements = new StringBuilder();
			this.declarationStatements = new StringBuilder();
			this.listAddition = new StringBuilder();

			// When code was generated under another format, the search name takes that format's
			// prefix, so the existing control can still be found in the class code.
			Format generatedFormat = GeneratedFormat;
			if (generatedFormat == null) this.searchName = name;
			else
			{
				Implementation searchImplementation = generatedFormat.ImplementationFor(ModuleType.DesktopUi);
				this.searchName = searchImplementation.NamePrefix + (Member == null ? Utl.PascalCase(Caption) : Member.Name);
			}

			// Only operations visible in this format get a child builder.
			OperationGroup group = Member as OperationGroup;
			if (group != null)
			{
				foreach (Operation operation in group.Operations)
				{
					if (operation.IsVisibleIn(Format.Visibility)) AddChildBuilder(new DesktopControlBuilder(this, operation));
				}
			}
		}

		internal DesktopControlBuilder(DesktopControlBuilder groupBuilder, Operation operation) : base(groupBuilder, operation)
		{
			this.implementation = Format.ImplementationFor(ModuleType.DesktopUi);
			this.isManual = false;
			this.readOnly = false;
			this.name = implementation.NamePrefix + Utl.PascalCase(Caption);
			this.typeName = implementation.TypeName;
			this.searchName = name;
			this.propertyStatements = new StringBuilder();
			this.creationStatements = new StringBuilder();
			this.declarationStatements = new StringBuilder();
			this.listAddition = new StringBuilder();
		}

		/// <summary>
		/// Manual controls have no implementation and take their name and type as given;
		/// CanGenerate is always true for them.
		/// </summary>
		internal DesktopControlBuilder(string name, string typeName, TargetLanguage language) : base(language)
		{
			this.implementation = null;
			this.isManual = true;
			this.readOnly = false;
			this.name = name;
			this.searchName = name;
			this.typeName = typeName;
			this.propertyStatements = new StringBuilder();
			this.creationStatements = new StringBuilder();
			this.declarationStatements = new StringBuilder();
			this.listAddition = new StringBuilder();
		}

		internal bool CanGenerate
		{
			get { return isManual || (!string.IsNullOrEmpty(typeName) && typeName != "TODO"); }
		}

		internal void GetCodeProperties(string classCode)
		{
			// Children are filled in first, each from the same class code.
			foreach (DesktopControlBuilder subBuilder in this)
				subBuilder.GetCodeProperties(classCode);
			
			PRectangle currentBounds;
			// The regex looks for assignments on "This.searchName", so the control is matched
			// under the name from the earlier format.
			this.codeProperties = string.IsNullOrEmpty(typeName) ? ControlProperty.Collection() : GetControlProperties(Language, classCode, Language.Snippet("This") + "." + searchName);
			this.hasCurrentBounds = ControlProperty.FindBounds(codeProperties, Language, out currentBounds);
			// When no bounds are found, the earlier currentBounds value is kept.
			if (hasCurrentBounds) this.currentBounds = currentBounds;

			// If the code does not exist in the code file, or the code was generated against a different format,
			// then clear out any code properties.
			if (!isManual && (!CanGenerate || Format != GeneratedFormat))	codeProperties.Clear();
		}

		internal static IndexedList<ControlProperty> GetControlProperties(TargetLanguage lang, string classCode, string controlPath)
		{
			IndexedList<ControlProperty> propertyList = ControlProperty.Collection();

			// The marker pattern is filled with the control path, and its named groups give the
			// property name (pn), the value (pv) and a cell-style flag (eh).
			string pattern = lang.Snippet("MarkerProperty");
			string regularExpression = Utl.Format(pattern, controlPath);
			Regex regularExpressionParser = new Regex(regularExpression, RegexOptions.Multiline);
			for (Match match = regularExpressionParser.Match(classCode); match.Success; match = match.NextMatch())
			{
				bool isCellStyle = match.Groups["eh"].Value != string.Empty;
				ControlProperty property = new ControlProperty(match.Groups["pn"].Value, isCellStyle, match.Groups["pv"].Value);
				propertyList.Add(property);

				if (property.IsCellStyle)
				{
					// For a cell style, the value is itself a control path, so the method recurses
					// on it to collect the style's nested properties. It then blanks the
					// expression.
					foreach (ControlProperty styleProperty in GetControlProperties(lang, classCode, property.PropertyExpression))
						property.StyleControlProperties.Add(styleProperty);
					property.PropertyExpression = string.Empty;
				}
			}

			return propertyList;
		}

		internal void AddControl(ref int nextCellStyleObject, ref PPoint nextLocation)
		{
			// Prepare.

			string controlSnippet = Language.Snippet("This") + "." + name;
			string propertyGroupExpression = string.Empty;

			#region Recurse into nested builders.

			// Child output is appended into this builder's buffers. List entries are joined with
			// ", ", so two children give "a, b".
			if (HasChildBuilders)
			{
				foreach (DesktopControlBuilder childBuilder in this)
				{
					childBuilder.AddControl(ref nextCellStyleObject, ref nextLocation);
					creationStatements.Append(childBuilder.creationStatements);
					propertyStatements.Append(childBuilder.propertyStatements);
					declarationStatements.Append(childBuilder.declarationStatements);
					if (listAddition.Length > 0) listAddition.Append(", ");
					listAddition.Append(childBuilder.listAddition);
				}

				if (CanGenerate)
				{
					string groupItems = Language.Snippet("AddItemRange");
					propertyGroupExpression = Utl.Format(groupItems, controlSnippet, listAddition);
					// After the joined children become one AddItemRange statement, the buffer is
					// cleared so that it holds only this control's own entry.
					listAddition.Length = 0;
				}
			}

			#endregion

			// When this control cannot be generated, the children's statements stay in the
			// buffers, including their unjoined list entries.
			if (!CanGenerate) return;

			declarationStatements.Append(Utl.Format(Language.Snippet("ControlDefinition"), typeName, name));
			creationStatements.Append(Utl.Format(Language.Snippet("ControlCreation"), name, typeName));

			string methodToAddToForm = 
				isManual || ParentLayout.LayoutType.IsFormOrLookup || Format.NestedLayout? "AddControlToForm" : "AddListItem";
			listAddition.Append(Utl.Format(Language.Snippet(methodToAddToForm), name));

			// Starts from an empty set when GetCodeProperties was not called.
			if (codeProperties == null) codeProperties = ControlProperty.Collection();

			Layout parentLayout = null;
			LayoutStyle style = null;
			Member member = null;

			if (!isManual)
			{
				parentLayout = ParentLayout;
				style = parentLayout.DesignStyle;
				member = Member;
				
				// Defaults from the implementation are merged into the properties found in code.
				ControlProperty.MergeProperties(Language, implementation.ControlProperties, codeProperties);

				Property metricProperty = member as Property;
				// A read-only format or a calculated property forces read-only.
				if (Format.ReadOnly || (metricProperty != null && metricProperty.Calculation != string.Empty)) readOnly = true;

				// Nested formats must never be read-only.
				if (Format.NestedLayout) readOnly = false;

				// A ReadOnly property is added only when one is needed. An existing one is always
				// overwritten, so a stale "true" in code is reset to "false".
				ControlProperty readOnlyControlProperty = codeProperties[0, "ReadOnly"];
				if (readOnly && readOnlyControlProperty == null) 
				{
					readOnlyControlProperty = new ControlProperty("ReadOnly", false, "^true^");
					codeProperties.Add(readOnlyControlProperty);
				}
				if (readOnlyControlProperty != null) readOnlyControlProperty.PropertyExpression = readOnly ? "^true^" : "^false^";
			}

			// Build properties.
			propertyStatements.Append(Utl.Format(Language.Snippet("PropertyComment"), name));
			// Each property writes its own assignment. Cell-style objects share the
			// nextCellStyleObject counter, so their numbers stay unique across all builders.
			foreach (ControlProperty property in codeProperties) property.DesktopAssignment(propertyStatements, Language, controlSnippet, creationStatements, ref nextCellStyleObject);
			propertyStatements.Append(propertyGroupExpression);

			// Apply any property values passed from the controller and model classes.
			if (!isManual)
			{
				// New bounds are made only when the code gave none and a member exists. The
				// position comes from nextLocation and the size from the design style.
				if (!hasCurrentBounds && member != null)
				{
					currentBounds = new PRectangle(nextLocation, GetControlSize(style));
					hasCurrentBounds = true;
					if (parentLayout.LayoutType.IsFormOrLookup || Format.NestedLayout)
					{
						// With a default width of 400 and a control width of 200, X becomes 100.
						if (Format.CentreOnForm) currentBounds.X = (parentLayout.DefaultWidth - currentBounds.Width) / 2;
						if ("nac|nlk".Contains(implementation.NamePrefix)) currentBounds.Width -= AttachedButtonWidth;
						else if (implementation.NamePrefix == "nal") currentBounds.Width -= (AttachedButtonWidth * 2);
						// A caption beside the control adds no height; a caption above it adds the
						// text height plus the caption distance.
						int captionHeight = style.DefaultCaptionPosition.IsAlongside() ? 0 : style.FormTextStyle.TextHeight() + style.DefaultCaptionDistance;
						// With Y 10, height 20, separation 5 and caption height 15, the next
						// control starts at Y 50.
						int y = nextLocation.Y + currentBounds.Height + style.ControlVerticalSeparation + captionHeight;
						nextLocation = new PPoint(nextLocation.X, y);
					}
				}

				// The operation's qualified name is used; it is empty for a non-operation control.
				string target = Operation == null ? string.Empty : Operation.FullyQualifiedName;

				// Stays at 32767 unless the member's class is a DataClass with its own length.
				int maxLength = 32767;
				string formatString = string.Empty;
				string order = Order.ToString();
				if (member != null)
				{
					DataClass dataClass = member.MemberClass as DataClass;
					if (dataClass != null)
					{
						maxLength = dataClass.Length;
						formatString = dataClass.FormatString();
					}
					// Main forms bind to the member's meta reference, other layouts to its plain
					// name. Without a member, ^dp^ is left as it is.
					if (parentLayout.LayoutType == LayoutType.MainForm) propertyStatements.Replace("^dp^", 
						((Persistent)member).ToMetaReference(true).ToString());
					else propertyStatements.Replace("^dp^", member.Name);
				}
				propertyStatements.Replace("^tg^", target);
				propertyStatements.Replace("^xx^", currentBounds.X.ToString());
				propertyStatements.Replace("^yy^", currentBounds.Y.ToString());
				propertyStatements.Replace("^ml^", maxLength.ToString());
				propertyStatements.Replace("^ct^", Caption);
				propertyStatements.Replace("^nm^", name);
				propertyStatements.Replace("^wd^", currentBounds.Width.ToString());
				propertyStatements.Replace("^ht^", currentBounds.Height.ToString());
				propertyStatements.Replace("^ti^", order);
				propertyStatements.Replace("^fo^", formatString);
				propertyStatements.Replace("^sk^", ShortcutKeyExpression());


				// Records the format used, so a later GetCodeProperties keeps these properties
				// instead of clearing them.
				GeneratedFormat = Format;
			}
		}

		private string ShortcutKeyExpression()
		{
			// Without an operation, an empty key set is used.
			PKeys keys = Operation == null ? new PKeys(0) : Operation.ShortcutKeys;
			string orOperator = Language.Snippet("OrOperator");
			return keys.ShortcutKeyExpression(orOperator);
		}

		/// <summary>
		/// Gives the largest right and bottom edges over all builders, or (0,0) for an empty list.
		/// </summary>
		internal static PPoint MaxLocation(List<DesktopControlBuilder> builders)
		{
			PPoint maxPoint = new PPoint(0, 0);
			foreach (DesktopControlBuilder builder in builders)
			{
				maxPoint.X = Math.Max(maxPoint.X, builder.currentBounds.Right);
				maxPoint.Y = Math.Max(maxPoint.Y, builder.currentBounds.Bottom);
			}
			return maxPoint;
		}
	}
}
