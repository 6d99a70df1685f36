/*
 * Builds or updates a package's class categories, data classes, object classes, view classes and
 * workspaces from a parsed definition, one production method at a time, over three passes chosen
 * by currentPass. Pass 0 fixes token positions, enforces unique names through definedNames, and
 * finds or creates each item, striking it from the existing-item snapshots. Pass 1 records class
 * tokens and sets class info, data class types and workspace panes against scopePackages. Pass 2
 * updates classes base-first; when Source runs in pass 2, items still in the snapshots are
 * removed, and the used-package list is made to match scopePackages.
 */
using System;
using System.Collections.Generic;
using Ixdevex.Util;
using Ixdevex.Language;
using Ixdevex.UI;

namespace Ixdevex
{

	class IxdevexGenerator : IGeneratorClass
	{

		//
		// I N I T I A L I S A T I O N                                     
		//

		private const int numberOfPasses = 3;
		/// <summary>
		/// Pass index from 0 to 2, set from outside through CurrentPass. Almost every production
		/// method branches on it, so it has to be set before each round of calls.
		/// </summary>
		private int currentPass = 0;

		/// <summary>
		/// Used by WorkspaceSize when a workspace gives no size: 800 wide by 600 high.
		/// </summary>
		private const int defaultWorkspaceHeight = 600;
		private const int defaultWorkspaceWidth = 800;

		private Package package;
		private UserInterface ui;
		/// <summary>
		/// Starts with the package itself, then gains each package named through
		/// PackageReferenceName in pass 0. It is handed to SetClassInfo, UpdateFromToken and
		/// UpdatePanesFrom, and in pass 2 it becomes the package's used-package list.
		/// </summary>
		private List<Package> scopePackages;
		/// <summary>
		/// Pane names seen since the last Workspace call. Workspace clears it every time, so
		/// PaneName only rejects duplicates within one workspace.
		/// </summary>
		private List<string> paneNames;
		/// <summary>
		/// Snapshot of the package's classes at construction. Pass 0 removes each class that the
		/// definition names, so whatever is left when Source runs in pass 2 is offered for removal.
		/// </summary>
		private List<PersistentClass> existingClasses;
		private List<ClassCategory> existingCategories;
		private List<Workspace> existingMaps;
		/// <summary>
		/// Shared by categories, data classes, object classes and view classes, so no two of them
		/// may use the same name. Names are compared as written, before PascalCase.
		/// </summary>
		private List<string> definedNames;
		/// <summary>
		/// Filled in pass 1 by ObjectClass and ViewClass. This lets pass 2 update a base class from
		/// its own token even before that class's production comes up.
		/// </summary>
		private Dictionary<ObjectClass, ProductionToken> classTokens;
		/// <summary>
		/// Classes already updated in pass 2. Each class is updated once, whether it is reached
		/// directly, as a base or from a view.
		/// </summary>
		private List<ObjectClass> updatedClasses;

		/// <summary>
		/// The three existing-item lists are new lists, so removing matched items from them leaves
		/// the package's own collections untouched.
		/// </summary>
		internal IxdevexGenerator(Package package, UserInterface ui)
		{
			this.package = package;
			this.ui = ui;
			paneNames = new List<string>();
			scopePackages = new List<Package>();
			scopePackages.Add(package);
			existingClasses = new List<PersistentClass>(package.PersistentClasses);
			existingCategories = new List<ClassCategory>(package.ClassCategories);
			existingMaps = new List<Workspace>(package.Workspaces);
			definedNames = new List<string>();
			classTokens = new Dictionary<ObjectClass, ProductionToken>();
			updatedClasses = new List<ObjectClass>();
		}

		public int CurrentPass
		{
			get { return currentPass; }
			set { currentPass = value; }
		}

		public int NumberOfPasses
		{
			get { return numberOfPasses; }
		}

		public Token Source(ProductionToken productionToken)
		{
			// The clean-up runs only in pass 2. In the other passes the token is returned
			// unchanged.
			if (currentPass == 2)
			{
				foreach (PersistentClass pc in existingClasses)
				{
					if (pc is ObjectClass)
					{
						ObjectClass oc = (ObjectClass)pc;
						// With no user interface, every leftover item is removed without asking.
						if (ui == null || ui.UserConfirms("The class '{0}' was no longer found in the definition file.  Do you want to completely remove this class?\n\nWARNING!  If you click Yes, all database objects and data for this class will be removed from all databases.", oc.Name))
						{
							// The class's database objects are dropped from every target database
							// before the class leaves the package.
							oc.DropFromDatabases(package.TargetDatabases, null);
							package.PersistentClasses.Remove(oc);
							// Only an exact ObjectClass is removed from the domain. A subclass
							// such as ViewClass stays there.
							if (oc.GetType() == typeof(ObjectClass)) The.Domain.RemoveObjectClass(oc);
						}
					}
					else if (pc is DataClass)
					{
						DataClass dc = (DataClass)pc;
						if (ui == null || ui.UserConfirms("The data class '{0}' was no longer found in the definition file.  Do you want to completely remove this class?", dc.Name)) package.PersistentClasses.Remove(dc);
					}
				}
				foreach (ClassCategory cc in existingCategories)
				{
					if (ui == null || ui.UserConfirms("The class category '{0}' was no longer found in the definition file.  Do you want to completely remove this category?", cc.Name))
						package.ClassCategories.Remove(cc);
				}
				foreach (Workspace ws in existingMaps)
				{
					if (ui == null || ui.UserConfirms("The workspace '{0}' was no longer found in the definition file.  Do you want to completely remove this workspace?", ws.Name))
						package.Workspaces.Remove(ws);
				}
				IndexedList<Package> usedPackages = package.UsedPackages;
				// Walks backwards so that RemoveAt does not shift entries that are still to be
				// visited.
				for (int i = usedPackages.Count - 1; i >= 0; i--)
				{
					Package usedPackage = usedPackages[i];
					if (!scopePackages.Contains(usedPackage)) usedPackages.RemoveAt(i);
				}
				// Adds the scope packages not yet listed. The package itself is the first scope
				// package and is never listed as its own used package.
				foreach (Package scopePackage in scopePackages)
					if (!usedPackages.Contains(scopePackage) && !ReferenceEquals(scopePackage, package))
						usedPackages.Add(scopePackage);
			}
			return productionToken;
		}

		public Token Statement(ProductionToken productionToken)
		{
			return null;
		}

		//
		// D I R E C T   P R O D U C T I O N S
		//

		private Token Name(ProductionToken productionToken)
		{
			// Joins the symbol values with single spaces; for example, the symbols "order" and
			// "line" give "order line". The first invalid symbol ends the loop with an error, and
			// an empty production gives an empty string.
			string name = "";
			foreach (SymbolToken st in productionToken)
			{
				if (!Utl.IsValidIdentifier(st.Value, false)) return new ErrorToken(productionToken.Section, "Symbol is not a valid identifer");
				name += st.Value + " ";
			}
			return new GeneratedToken(productionToken, name.TrimEnd());
		}

		/// <summary>
		/// Keeps each symbol value exactly as written, with no identifier check.
		/// </summary>
		private Token SymbolList(ProductionToken productionToken)
		{
			List<string> list = new List<string>();
			foreach (SymbolToken st in productionToken) list.Add(st.Value);
			return new GeneratedToken(productionToken, list);
		}

		// Pass 2 of a class of this definition, after that of its base classes, whose members
		// take the first slots; nothing for a class of another package or one done already.
		private ErrorToken UpdateClass(ObjectClass oc)
		{
			ProductionToken classToken;
			if (!classTokens.TryGetValue(oc, out classToken) || updatedClasses.Contains(oc)) return null;
			// The class is marked before its base is visited, so a repeat call for the same class
			// returns null at once.
			updatedClasses.Add(oc);
			// A base class's error is returned before the class itself is updated.
			ErrorToken error = oc.BaseObjectClass == null ? null : UpdateClass(oc.BaseObjectClass);
			if (error != null) return error;
			return oc.UpdateFromToken(classToken, scopePackages);
		}

		/// <summary>
		/// Returns true and records the name the first time it is seen. On any later use it returns
		/// false with an error at the given section.
		/// </summary>
		private bool CheckName(string name, Section section, out ErrorToken error)
		{
			error = null;
			bool unused = !definedNames.Contains(name);
			if (unused)
				definedNames.Add(name);
			else
				error = new ErrorToken(section, "This name is already used for a class or class category");
			return unused;
		}

		#region Package
		//
		// Package (Source: [Version] ^ UseList ^ ClassCategories ^ DataClasses ^ ObjectClasses ^ Workspaces)
		//		Direct (generated)
		//

		public Token PackageReference(ProductionToken productionToken)
		{
			return null;
		}

		public Token PackageReferenceName(ProductionToken productionToken)
		{
			// Only pass 0 resolves the package. Later passes return null without looking at the
			// token.
			if (currentPass == 0)
			{
				Token tok = Name(productionToken);
				if (tok is ErrorToken) return tok;
				string name = Utl.PascalCase((string)((GeneratedToken)tok).Generated);
				Package usedPackage = The.Environment.AvailablePackages[name];
				if (usedPackage == null) return new ErrorToken(productionToken.Section, "Referenced package does not exist");
				// The package is in scope for every later class and pane update.
				scopePackages.Add(usedPackage);
			}
			return null;
		}
		#endregion

		#region Class Categories
		//
		// Class Categories (Source: Category{})
		//		Direct (generated)
		//

		public Token ClassCategory(ProductionToken productionToken)
		{
			// Pass 0
			//
			//		Classify/save existing class category or create new class category
			//

			if (currentPass == 0)
			{
				// Once the fixed symbols are gone, item 0 is the category name and each later item
				// is a function's flag set. These are OR-ed together; for example, two functions
				// with flags A and B give A|B.
				productionToken.RemoveFixedSymbols();
				FlagSet categorySet = 0;
				for (int n = 1; n < productionToken.Count; n++)
					categorySet |= (FlagSet)productionToken.GeneratedValue(n);
				string name = (string)productionToken.GeneratedValue(0);

				// save name in definedNames and return error if name already exists

				ErrorToken error;
				if (!CheckName(name, productionToken[0].Section, out error)) return error;

				string pascal = Utl.PascalCase(name);
				// An existing category takes the new flags and leaves the removal snapshot.
				// Otherwise a new category is created with them.
				ClassCategory cc = package.ClassCategories[pascal];
				if (cc != null)
				{
					// update existing category

					cc.FlagSet = categorySet;
					existingCategories.Remove(cc);
				}
				else
				{
					// otherwise create a new one

					cc = new ClassCategory(pascal, categorySet);
					package.ClassCategories.Add(cc);
				}
			}
			return null;
		}

		//
		//		Direct (generated by Name)
		//

		public Token CategoryName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		#endregion

		#region Function Names
		//
		// Function Name (Source: Category or Class)
		//		Direct (generated)
		//

		public Token FunctionName(ProductionToken productionToken)
		{
			Token tok = Name(productionToken);
			if (tok is ErrorToken) return tok;
			string name = (string)((GeneratedToken)tok).Generated;

			// Only class-category flags are kept. A name that yields none of them is an error,
			// unless it is literally "empty", which stands for no functions.
			FlagSet functionSet = FlagSet.Parse(name);
			functionSet &= (FlagSet)FlagSet.ClassCategoryFlags;
			if (functionSet == 0 && name != "empty") return new ErrorToken(productionToken.Section, "Invalid function for class categories");
			return new GeneratedToken(productionToken, functionSet);
		}
		#endregion

		#region Data Classes
		//
		// Data Classes (Source: [Type] ^ [List {} ^ Values] 
		//
		//		Direct (generated)
		//

		public Token DataClass(ProductionToken productionToken)
		{
			// Pass 0
			//
			//		Classify/save existing data class or create new data class
			//

			if (currentPass == 0)
			{
				// While fixed symbols are still present, a symbol at position 3 means the type was
				// left out. An Empty base type is put there, so pass 1 always finds the base type
				// at index 1.
				if (productionToken[3] is SymbolToken) productionToken.Insert(3, new GeneratedToken("TypeName", (BaseDataType)BaseDataType.Empty));
				productionToken.RemoveFixedSymbols();

				// get class name from token

				string name = (string)productionToken.GeneratedValue(0);

				// save name in definedNames and return error if name already exists

				ErrorToken error;
				if (!CheckName(name, productionToken[0].Section, out error)) return error;

				// look up or create the data class object

				DataClass dc = package.PersistentClasses[0, Utl.PascalCase(name)] as DataClass;
				if (dc == null)
				{
					dc = new DataClass(name);
					package.PersistentClasses.Add(dc);
				}
				else
				{
					existingClasses.Remove(dc);
				}
				// The name token is replaced by the data class itself, which pass 1 reads back
				// from position 0.
				productionToken[0] = new GeneratedToken(productionToken, dc);

			}

			// Pass 1
			//
			//		Update the data class
			//

			else if (currentPass == 1)
			{
				DataClass dc = (DataClass)productionToken.GeneratedValue(0);

				BaseDataType baseType = (BaseDataType)productionToken.GeneratedValue(1);
				// The values token is optional and, when present, is the third item.
				GeneratedToken valuesToken = productionToken.Count > 2 ?  (GeneratedToken)productionToken[2] : null;
				Token results = dc.UpdateFromDefinition(baseType, valuesToken);
				if (results is ErrorToken) return results;
			}

			return null;
		}

		public Token Bounds(ProductionToken productionToken)
		{
			// Fixed symbols are still in place, so items 1 and 3 are the lower and upper bounds.
			// Equal bounds are accepted.
			Token tok1 = productionToken[1];
			Token tok2 = productionToken[3];
			if (tok2.FloatingValue < tok1.FloatingValue) return new ErrorToken(tok1.Section, "The upper bound cannot be lower than the lower bound");
			return new GeneratedToken(productionToken, new Token[] { tok1, tok2 }, 2);
		}

		public Token Length(ProductionToken productionToken)
		{
			// direct generated from IntegerToken

			productionToken.RemoveFixedSymbols();

			long min, max;

			IntegerToken tok2;
			// Two integers are the typical length and then the maximum; one integer is the maximum
			// with a typical length of 0. For example, 10 and 40 give {10, 40}, and 40 alone gives
			// {0, 40}.
			if (productionToken.Count == 2)
			{
				min = productionToken.IntegerValue(0);
				tok2 = productionToken.IntegerToken(1);
			}
			else
			{
				min = 0;
				tok2 = productionToken.IntegerToken(0);
			}

			max = tok2.Value;

			if (max < min) return new ErrorToken(tok2.Section, "The maximum length cannot be lower than the typical length");
			return new GeneratedToken(productionToken, new int[] { (int)min, (int)max }, 3);
		}

		public Token Precision(ProductionToken productionToken)
		{
			productionToken.RemoveFixedSymbols();

			IntegerToken tok1 = productionToken.IntegerToken(0);
			IntegerToken tok2 = productionToken.IntegerToken(1);

			long prec = tok1.Value;
			long scale = tok2.Value;

			// Every check runs, so each violation is reported in one error token. Precision 0 with
			// scale 2 gives both the precision-range and the scale-above-precision errors, while
			// precision 5 with scale 7 gives only the latter.
			Token error = new ErrorToken();
			if (prec < 1 || prec > 29) ((ErrorToken)error).Add(tok1.Section, "The precision figure must be between 1 and 29 inclusive.");
			if (scale < 0 || scale > 28) ((ErrorToken)error).Add(tok2.Section, "The scale figure must be between 0 and 28 inclusive.");
			if (scale > prec) ((ErrorToken)error).Add(productionToken.Section, "The scale cannot be greater than the precision");
			if (((ErrorToken)error).Count > 0)
				return error;
			return new GeneratedToken(productionToken, new int[] { (int)prec, (int)scale }, 1);
		}

		public Token MultiValue(ProductionToken productionToken)
		{
			productionToken.RemoveFixedSymbols();
			List<string> values = new List<string>();
			// Each remaining child is expected to be a generated token holding a string, such as
			// the one from Value.
			foreach (GeneratedToken gt in productionToken)
				values.Add((string)gt.Generated);
			return new GeneratedToken(productionToken, values, 0);
		}

		//
		//		Direct (generated by Name)
		//

		public Token Value(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		public Token TypeName(ProductionToken productionToken)
		{
			Token tok = Name(productionToken);
			if (tok is ErrorToken) return tok;
			string name = (string)((GeneratedToken)tok).Generated;
			BaseDataType baseType = BaseDataType.Parse(name);
			// An Empty parse result is rejected, so Empty only arises from the default that
			// DataClass inserts.
			if (baseType == BaseDataType.Empty) return new ErrorToken(productionToken.Section, "Invalid base data type name");
			return new GeneratedToken(productionToken, baseType);
		}
		#endregion

		#region Data Class Name
		//
		// DataClassName (Source: Name)
		//		Direct (generated)
		//

		public Token DataClassName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}
		#endregion

		#region Object Classes
		//
		// ObjectClass (Source: [#Define] ClassName ^ [Categories] ^ Definition ^ [Query {StaticCondition}])
		//
		//		Direct (generated)
		//

		public Token ObjectClass(ProductionToken productionToken)
		{
			ErrorToken error;

			// Pass 0
			//
			//		Classify/save existing object class or create new object class
			//

			if (currentPass == 0)
			{
				// A leading "the" marks a class with a single instance; the symbol is replaced by
				// that flag.
				bool isSingle = (productionToken.SymbolValue(0) == "the");
				productionToken[0] = new GeneratedToken(productionToken, isSingle);
				// When nothing generated stands at position 2, an empty-string placeholder goes
				// there, so the later items keep their positions once the fixed symbols are
				// removed.
				if (!(productionToken[2] is GeneratedToken)) productionToken.Insert(2, new GeneratedToken(productionToken, string.Empty));
				productionToken.RemoveFixedSymbols();

				string name = (string)productionToken.GeneratedValue(1);

				// save name in definedNames and return error if name already exists

				if (!CheckName(name, productionToken[1].Section, out error)) return error;

				// As with data classes, a class of another kind under this name gives null, and a
				// new object class is made.
				ObjectClass oc = package.PersistentClasses[0, Utl.PascalCase(name)] as ObjectClass;
				if (oc == null)
				{
					oc = new ObjectClass(name);
					package.PersistentClasses.Add(oc);
				}
				else
				{
					existingClasses.Remove(oc);
				}
				// The class replaces its name token at position 1, where passes 1 and 2 read it
				// back.
				productionToken[1] = new GeneratedToken(productionToken, oc);
			}

			// Pass 1
			//
			//		1. Initialize the Functions, Category and TypeInfo of the object class
			//

			else if (currentPass == 1)
			{

				ObjectClass oc = (ObjectClass)productionToken.GeneratedValue(1);
				// Recorded for pass 2 before SetClassInfo runs. A class whose info fails still has
				// its token stored.
				classTokens[oc] = productionToken;
				error = oc.SetClassInfo(productionToken, scopePackages);
				if (error != null) return error;
			}

			// Pass 2
			//
			//		1. Validate & add the ObjectClass to language item tokens 
			//		2. Update Attribute object definitions
			//		

			else if (currentPass == 2)
			{
				ObjectClass oc = (ObjectClass)productionToken.GeneratedValue(1);
				// Goes through UpdateClass, so base classes are updated first and no class is
				// updated twice.
				error = UpdateClass(oc);
				if (error != null) return error;
			}
			return null;
		}

		#endregion

		#region Attributes
		//
		// Parent (Source: Name)
		//

		public Token Parent(ProductionToken productionToken)
		{
			// Hands back the third child token unchanged as the parent.
			return productionToken[2];
		}


		//
		// Property (Source: [Quantity] ^ Name ^ [Qualifiers] ^ [?Bounds] ^ TypeInfo ^ [Values])
		//
		//		Direct (generated)
		//

		public Token Property(ProductionToken productionToken)
		{
			// Pass 0
			//
			//		Convert Modifier to Item tokens
			//

			if (currentPass == 0)
			{
				string su = productionToken.SymbolValue(0);
				// The articles "a" and "an" are read as the quantity "one" before parsing.
				if (su == "a" || su == "an") su = "one";
				ItemQuantity quantity = ItemQuantity.Parse(su);
				productionToken[0] = new GeneratedToken(productionToken, quantity);
			}
			return null;
		}

		public Token PropertyQualifiers(ProductionToken productionToken)
		{
			// Joins the qualifiers with commas and rewrites "readonly" as "read only" before
			// parsing them as flags; for example, "readonly" alone parses "read only".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (SymbolToken st in productionToken)
			{
				if (sb.Length > 0) sb.Append(',');
				string s = st.Value;
				if (s == "readonly") s = "read only";
				sb.Append(s);
			}
			FlagSet functions = FlagSet.Parse(sb.ToString());
			return new GeneratedToken(productionToken, functions);
		}

		//
		//		Direct (generated by Name)
		//

		public Token ObjectClassName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}
		#endregion

		#region Reference Support
		//
		//		Direct (generated by SymbolList)
		//

		public Token CategoryAndBase(ProductionToken productionToken)
		{
			return SymbolList(productionToken);
		}

		public Token ParentName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		public Token PropertyName(ProductionToken productionToken)
		{
			return SymbolList(productionToken);
		}
		#endregion

		#region Operations
		//
		// OperationGroup (Source: GroupName ^ OperationList { Operation })
		//

		public Token OperationGroup(ProductionToken productionToken)
		{
			if (currentPass == 0) productionToken.RemoveFixedSymbols();
			return null;
		}

		//
		// Operation (Source: [OpVisibilities] ^ OperationName ^ [OperationTerms] ^ [OperationQualifiers] ^ [OperationShortcut])
		//

		public Token Operation(ProductionToken productionToken)
		{
			if (currentPass == 0) productionToken.RemoveFixedSymbols();
			return null;
		}

		//
		//		Direct (generated by SymbolList)
		//

		public Token OperationQualifiers(ProductionToken productionToken)
		{
			return SymbolList(productionToken);
		}

		//
		//		Direct (generated)
		//

		public Token OpVisibilities(ProductionToken productionToken)
		{
			// Pass 0 only strips the fixed symbols. Later passes OR together the visibilities held
			// by the child tokens.
			if (currentPass == 0)
			{
				productionToken.RemoveFixedSymbols();
				return null;
			}
			OperationVisibility result = OperationVisibility.Empty;
			foreach (GeneratedToken ov in productionToken) result |= (OperationVisibility)ov.Generated;
			return new GeneratedToken(productionToken, result);
		}

		public Token OpVisibility(ProductionToken productionToken)
		{
			// The visibility is parsed only in pass 0; later passes return null.
			if (currentPass == 0) return new GeneratedToken(productionToken, OperationVisibility.Parse(productionToken.SymbolValue(0)));
			return null;
		}

		public Token OperationShortcut(ProductionToken productionToken)
		{
			if (currentPass == 0) return Ixdevex.UI.PKeys.CreateKeysToken(productionToken);
			return null;
		}

		//
		//		Direct (generated by SymbolList)
		//

		public Token OperationGroupName(ProductionToken productionToken)
		{
			return SymbolList(productionToken);
		}

		public Token OperationName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}
		#endregion

		#region From / Within

		//
		//		Direct (generated by SymbolList)
		//

		public Token FromOrWithinClause(ProductionToken productionToken)
		{
			return SymbolList(productionToken);
		}
		#endregion

		#region Workspaces
		//
		// Workspace (Source: Name ^ [Size] ^ Panes)
		//

		public Token Workspace(ProductionToken productionToken)
		{
			ErrorToken error = null;

			// Workspaces are matched by name without CheckName, so a workspace may share a name
			// with a class.
			if (currentPass == 0)
			{
				productionToken.RemoveFixedSymbols();
				string name = (string)productionToken.GeneratedValue(0);
				Workspace ws = package.FindWorkspace(name);
				if (ws == null)
				{
					ws = new Workspace();
					ws.Name = name;
					// the package's first workspace is the one its program starts in
					// (Principal.FindStartupWorkspace)
					ws.StartupWorkspace = package.Workspaces.Count == 0;
					package.Workspaces.Add(ws);
				}
				else
				{
					existingMaps.Remove(ws);
				}
				// The default size is overwritten on every definition, including for an existing
				// workspace; it falls back to 800 by 600 through WorkspaceSize.
				ws.DefaultSize = (PSize)productionToken.GeneratedValue(1);
			}
			else if (currentPass == 1)
			{
				// the panes once all classes exist, for the classes that they show
				Workspace ws = package.FindWorkspace((string)productionToken.GeneratedValue(0));
				// Panes come from the third item, the Panes production.
				error = ws.RootPane.UpdatePanesFrom(productionToken.ProdToken(2), scopePackages);
			}
			// Cleared on every call in every pass, so PaneName only ever compares names within one
			// workspace.
			paneNames.Clear();
			return error;
		}

		public Token WorkspaceSize(ProductionToken productionToken)
		{
			PSize size = new PSize(defaultWorkspaceWidth, defaultWorkspaceHeight);
			if (productionToken.Count > 0)
			{
				productionToken.RemoveFixedSymbols();
				// With a size present, width comes first and height second once the fixed symbols
				// are removed.
				int width = (int)productionToken.IntegerValue(0);
				int height = (int)productionToken.IntegerValue(1);
				size = new PSize(width, height);
			}
			return new GeneratedToken(productionToken, size);
		}

		//
		//		Direct (generated by Name)
		//

		public Token WorkspaceName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		#region Glazier Structure

		public Token Panes(ProductionToken productionToken)
		{
			if (currentPass == 0) productionToken.RemoveFixedSymbols();
			return null;
		}

		//
		// Pane (Source: PaneName [PaneSize] [PaneQualifiers] [PanePosition] [PaneLayout])
		// 

		public Token Pane(ProductionToken productionToken)
		{
			if (currentPass == 0) productionToken.RemoveFixedSymbols();
			return null;
		}

		//
		//		Direct
		//

		public Token PaneSize(ProductionToken productionToken)
		{
			// No size gives 0. A size followed by "%" is stored as a negative number, so "30 %"
			// gives -30, while a plain 30 stays 30.
			int size = 0;
			if (productionToken.Count > 0)
			{
				size = (int)productionToken.IntegerValue(0);
				if (productionToken.Count > 1 && productionToken.SymbolValue(1) == "%") size = -size;
			}
			return new GeneratedToken(productionToken, size);
		}

		//
		//		Direct (generated by SymbolList)
		//

		public Token PaneQualifiers(ProductionToken productionToken)
		{
			return SymbolList(productionToken);
		}

		//
		//		Direct

		public Token PanePosition(ProductionToken productionToken)
		{
			// The first symbol names the pane position, for example the side the pane sits on.
			string s = productionToken.SymbolValue(0);
			return new GeneratedToken(productionToken, PaneType.Parse(s));
		}

		//
		// PaneLayout (Source: ('pane' | 'to') ^ PaneContent)
		//

		public Token PaneContent(ProductionToken productionToken)
		{
			// Empty contents are left untouched; otherwise pass 0 strips the fixed symbols.
			if (currentPass == 0)
			{
				if (productionToken.Count > 0) productionToken.RemoveFixedSymbols();
			}
			return null;
		}

		public Token PaneLayoutTypes(ProductionToken productionToken)
		{
			if (currentPass == 0)
			{
				// a layout type is one or more words ("built in"); "or" separates them
				LayoutType result = default(LayoutType);
				string words = "";
				foreach (Token tok in productionToken)
				{
					SymbolToken symbol = tok as SymbolToken;
					// Any token that is not a symbol also closes the current group, just as "or"
					// does.
					if (symbol != null && symbol.Value != "or")
						words += symbol.Value + " ";
					else
					{
						// For example, "built in or grid" parses "built in " and then "grid ", and
						// ORs the two layout types.
						result |= LayoutType.Parse(words);
						words = "";
					}
				}
				result |= LayoutType.Parse(words);
				return new GeneratedToken(productionToken, result);
			}
			else
				return null;
		}

		//
		// [Direct]
		//

		public Token PaneName(ProductionToken productionToken)
		{
			Token tok = Name(productionToken);
			// A name error is passed through unchanged, and an empty name is not checked for
			// uniqueness.
			if (tok is GeneratedToken)
			{
				string name = (string)((GeneratedToken)tok).Generated;
				if (!string.IsNullOrEmpty(name))
				{
					if (paneNames.Contains(name))
						return new ErrorToken(productionToken.Section, "Duplicate pane name.  These must be unique within a workspace.");
					paneNames.Add(name);
				}
			}
			return tok;
		}
		#endregion
		#endregion

		#region Targets
		//
		//		Direct
		//

		public Token TargetName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}
		#endregion

		#region Views
		//
		// View Class (Source: ViewName ^ Bases @1 ^ Members @1)
		//
		//		Direct (generated)

		public Token ViewClass(ProductionToken productionToken)
		{
			ErrorToken error;

			// Pass 0
			//
			//		Classify/save existing view class or create new view class
			//

			if (currentPass == 0)
			{
				productionToken.RemoveFixedSymbols();

				// When the third item is not a Bases production, a null placeholder is inserted
				// there, so the members keep their position whether or not bases are given.
				if (productionToken.ProdToken(2).Production.Name != "Bases") productionToken.Insert(2, null);

				string name = (string)productionToken.GeneratedValue(0);

				// save name in definedNames and return error if name already exists

				if (!CheckName(name, productionToken[0].Section, out error)) return error;

				ViewClass vc = package.PersistentClasses[0, Utl.PascalCase(name)] as ViewClass;
				if (vc == null)
				{
					vc = new ViewClass(name);
					package.PersistentClasses.Add(vc);
				}
				else
				{
					existingClasses.Remove(vc);
				}
				productionToken[0] = new GeneratedToken(productionToken, vc);
			}

			// Pass 1
			//
			//		Initialize the Category and TypeInfo of the view class
			//

			else if (currentPass == 1)
			{
				ViewClass vc = (ViewClass)productionToken.GeneratedValue(0);
				classTokens[vc] = productionToken;
				error = vc.SetClassInfo(productionToken, scopePackages);
				if (error != null) return error;
			}

			// Pass 2
			//
			//		1. Validate and add the ViewClass to language item tokens 
			//

			else if (currentPass == 2)
			{
				ViewClass vc = (ViewClass)productionToken.GeneratedValue(0);
				// the members of the classes that the view traverses come first
				foreach (ObjectClass oc in new List<ObjectClass>(classTokens.Keys))
				{
					if (oc is ViewClass) continue;
					error = UpdateClass(oc);
					if (error != null) return error;
				}
				error = UpdateClass(vc);
				if (error != null) return error;
			}
			return null;
		}

		public Token Bases(ProductionToken productionToken)
		{
			if (currentPass == 0) productionToken.RemoveFixedSymbols();
			return null;
		}

		public Token ViewMember(ProductionToken productionToken)
		{
			if (currentPass == 0)
			{
				productionToken.RemoveFixedSymbols();
				// Defaults fill the missing parts, so positions are fixed: 0 is the member name
				// (null), 1 the aggregate (undefined), 3 the condition (null) and 4 the ordinal
				// (0).
				if (productionToken.GeneratedTokenName(0) != "ViewMemberName") productionToken.Insert(0, new GeneratedToken("ViewMemberName", null));
				if (productionToken.GeneratedTokenName(1) != "Aggregate") productionToken.Insert(1, new GeneratedToken("Aggregate", (AggregateFunction)AggregateFunction._undefined_));
				if (productionToken.Count < 4 || productionToken.ProdTokenName(3) != "SimpleCondition") productionToken.Insert(3, null);
				if (productionToken.Count < 5 || productionToken.GeneratedTokenName(4) != "Ordinal") productionToken.Insert(4, new GeneratedToken("Ordinal", 0));
			}
			return null;
		}

		public Token Aggregate(ProductionToken productionToken)
		{
			string s = productionToken.SymbolValue(0);
			AggregateFunction aggFunc = AggregateFunction.Parse(s);
			return new GeneratedToken(productionToken, aggFunc);
		}

		public Token Ordinal(ProductionToken productionToken)
		{
			string s = productionToken.SymbolValue(0);
			// The ordinal word is turned into a number by Utl.ParseTextOrdinal.
			return new GeneratedToken(productionToken, Utl.ParseTextOrdinal(s));
		}

		//
		// Direct

		public Token ViewClassName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		public Token ViewParentName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		public Token ViewMemberName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}

		// Traversal Languages
		public Token Traverse(ProductionToken productionToken)
		{
			return null;
		}

		public Token FilterExpression(ProductionToken productionToken)
		{
			return null;
		}

		public Token Junction(ProductionToken productionToken)
		{
			string s = productionToken.SymbolValue(0);
			// Only "and" gives a conjunction; any other junction symbol gives a disjunction.
			Combiner combiner = s == "and" ? Combiner.Conjunction : Combiner.Disjunction;
			return new GeneratedToken(productionToken, combiner);
		}

		public Token Comparator(ProductionToken productionToken)
		{
			Comparator comparator = new Comparator(productionToken.SymbolValue(0));
			return new GeneratedToken(productionToken, comparator);
		}

		public Token Constraint(ProductionToken productionToken)
		{
			if (currentPass == 0)
			{
				// A leading "not" becomes true. Otherwise false is inserted, so position 0 always
				// holds the negation flag.
				if (productionToken[0] is SymbolToken && productionToken.SymbolValue(0) == "not")
					productionToken[0] = new GeneratedToken(productionToken, true);
				else
					productionToken.Insert(0, new GeneratedToken(productionToken, false));

				productionToken.RemoveFixedSymbols();
			}
			return null;
		}

		public Token CompoundCondition(ProductionToken productionToken)
		{
			return null;
		}

		public Token SimpleCondition(ProductionToken productionToken)
		{
			return null;
		}

		public Token LeftOperand(ProductionToken productionToken)
		{
			return null;
		}

		public Token Parameter(ProductionToken productionToken)
		{
			// Only pass 0 strips the fixed symbols from a parameter.
			if (currentPass == 0) productionToken.RemoveFixedSymbols();
			return null;
		}

		public Token RightOperandValue(ProductionToken productionToken)
		{
			return null;
		}

		public Token ParameterName(ProductionToken productionToken)
		{
			return Name(productionToken);
		}
		#endregion
	}
}
