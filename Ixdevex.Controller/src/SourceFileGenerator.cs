/*
 * Generates source text for a package's model, controller, start-up and desktop UI modules by
 * filling named language snippets from the package's `TargetLanguage` with values taken from data
 * classes, object classes, operation groups and layouts. Each data or object class yields two
 * files: a developer file written without the trailing `true` argument, and a `.gen` file that is
 * passed the developer file's path. Operation-group files are merged rather than replaced:
 * existing content is read back, and only methods whose marker text is missing are inserted before
 * the insertion marker. The module references and target language are read once in the
 * constructor, and progress goes through the shared `UserInterface`.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace Ixdevex.Controller
{
    internal class SourceFileGenerator
    {
        /// <summary>
        /// Restricts a member's flags to the collection-related bits before they are rendered as a
        /// code expression for collection fields.
        /// </summary>
        private static readonly FlagSet PropertyFlagMask = (FlagSet)FlagSet.CollectionFlags;

        private Package package;
        private TargetLanguage lang;
        private Module model, controller, desktopUi;
        private UserInterface ui;
        private string status;

        /// <summary>
        /// Reads the language and the model, controller and desktop UI modules from the package
        /// once, so every generator method works on these stored references.
        /// </summary>
        internal SourceFileGenerator(Package package, UserInterface ui)
        {
            this.package = package;
            this.lang = package.TargetLanguage;
            this.model = package.Model;
            this.controller = package.Controller;
            this.desktopUi = package.DesktopUiModule;
            this.ui = ui;
        }

        /// <summary>
        /// Looks up the named template in the target language and fills its numbered placeholders
        /// with the arguments in order, so argument order must match the template.
        /// </summary>
        private string Snippet(string snippetName, params object[] parameters)
        {
            return Utl.Format(lang.Snippet(snippetName), parameters);
        }
        /// <summary>
        /// Same as the plain overload, but passes `isSynced` to the language's snippet lookup along
        /// with the name.
        /// </summary>
        private string Snippet(bool isSynced, string snippetName, params object[] parameters)
        {
            return Utl.Format(lang.Snippet(snippetName, isSynced), parameters);
        }

        /// <summary>
        /// Writes the pair of struct files for a data class with several named values, where each
        /// value becomes a constant plus a textual/friendly source pair.
        /// </summary>
        internal void UpdateSourceFile(DataClass dataClass)
        {
            // Single-valued data classes get no file, and nothing happens without a target
            // language.
            if (!dataClass.IsMultiValue || lang == null) return;
            string values = "";
            string sourcePairs = "";
            long maximum = 0;
            bool bitwise = dataClass.IsCombinable;
            string name = dataClass.Name;
            foreach (DataValue datavalue in dataClass.DataValues)
            {
                values += Snippet("StructConst", datavalue.FriendlyValue, datavalue.TextualValue,
                    bitwise ? lang.HexLiteral(datavalue.Ordinal) : datavalue.Ordinal.ToString());
                // Tracks the largest ordinal so that a final `TopValue` constant can be derived
                // from it.
                maximum = Math.Max(maximum, datavalue.Ordinal);
                sourcePairs += Snippet("StructSourcePair", datavalue.TextualValue, datavalue.FriendlyValue);
            }
            // For combinable (bitwise) classes, the top value is every bit up to the highest flag:
            // ordinals 1, 2 and 4 give 4*2-1 = 7, emitted as a hex literal. Otherwise it is the
            // plain maximum, for example 3 for ordinals 0..3. The product is cast to int before
            // hex formatting.
            values += Snippet("StructConst", "the top value", "TopValue",
                    bitwise ? lang.HexLiteral((int)(maximum*2-1)) : maximum.ToString());

            string devdef = Snippet("TemplateDevStructFile", model.Name, name);
            string path = name + lang.CodeFileExtension;
            model.WriteItemFile(path, null, devdef);

            // The "empty" name argument depends on bitwise mode: `Empty` for combinable classes
            // and `_undefined_` otherwise.
            string gendef = Snippet("TemplateStructFile", model.Name, name,
                lang.BoolLiteral(bitwise), bitwise ? "Empty" : "_undefined_",
                values, sourcePairs); 
            // The generated file is named `<name>.gen<ext>` and is linked to the developer file
            // path written just above.
            string genPath = name + ".gen" + lang.CodeFileExtension;
            model.WriteItemFile(genPath, path, gendef, true);
        }

        /// <summary>
        /// Builds every per-member code fragment for an object class, concatenates each kind across
        /// all members, and passes the results to one class template; the root class is skipped.
        /// </summary>
        public void UpdateSourceFile(ObjectClass objectClass)
        {
            if (objectClass.IsRootClass) return;
            string baseObjectClass = objectClass.BaseObjectClass.Name;
            string objectClassName = objectClass.Name;
            string fieldDefinitions = "";
            string readFromSources = "";
            string setUpFieldsFromMessage = "";
            string appendFieldsToMessage = "";
            string initialisations = "";
            string collectionCreations = "";
            string dePersistings = "";
            string generalAccesses = "";
            string getDestinationValues = "";
            string setSourceValues = "";
            string getFieldValues = "";
            string setFieldValues = "";
            string keyDefinition = "";
            string keyLookup = "";
            string orOperator = lang.Snippet("OrOperator");
            int firstIndex = 0, secondaryIndex = 0;
            // Returns the starting ordinal for key constants and fills `secondaryIndex` by
            // reference. The ordinal is incremented once per Distinctive member, and its final
            // value is passed to the template.
            int keyOrdinal = objectClass.FirstIndexKey(ref firstIndex, ref secondaryIndex); 
            // The update-parameter list starts from a snippet that differs for derived and base
            // classes, and each persisted member then appends its own parameter.
            string standardParameters = lang.Snippet(objectClass.HasBaseClass ?
                "DerivedStandardParameters" : "BaseStandardParameters");
            foreach (Member member in objectClass.Members)  
            {
                // Only properties and view members produce code. `property` is null whenever the
                // member is not a `Property`, which turns off the calculated branches.
                if (!((member is Property) || (member is ViewMember))) continue;
                Property property = member as Property; 
                string field = "";
                string readFromSource = "";
                string updateParameter = "";
                string setFromMessage = "";
                string appendToMessage = "";
                string initialisation = "";
                string collectionCreation = "";
                string dePersist = "";
                string generalAccess = "";
                string getDestinationValue = "";
                string setSourceValue = "";
                string getFieldValue = "";
                string setFieldValue = "";
                string memberTypeName = MemberTypeString(member);
                // Column name used when reading from a data source: class `Order` with field
                // `total` reads `Order_total`.
                string readSource = objectClassName + "_" + member.FieldName;
                // ReadOnly members count as synced: they get no setter body and no
                // SetMemberValue/SetDatumValue fragments.
                bool isSynced = member.FlagSet.AllSet(FlagSet.ReadOnly);
                bool isAssociative = member.FlagSet.AllSet(FlagSet.Associated);
                // A member is volatile if either it or its class is flagged Volatile. Volatile
                // members are never read from a data source, get no update parameter and no
                // de-persist step, but are still carried in messages.
                bool isVolatile = member.FlagSet.AllSet(FlagSet.Volatile) ||
                    objectClass.ClassFlagSet.AllSet(FlagSet.Volatile);
                bool isDiverse = member.FlagSet.AllSet(FlagSet.Diverse);
                // Associated members use the association call-tree snippet in the Several and Many
                // cases; all other members use the plain statement snippet.
                string operationFormat = isAssociative ?
                    "CallTreeAssociated" : "CallTreeStatement"; 
                // Each Distinctive member adds a key constant with the next ordinal. For example,
                // a start of 3 with two such members yields 3 and 4, and then 5 is passed to the
                // template.
                if (member.FlagSet.AllSet(FlagSet.Distinctive))
                {
                    keyDefinition += Snippet("KeyValue", member.FriendlyName,
                        member.Name, keyOrdinal++);
                    keyLookup += Snippet("KeyCase", member.Name);
                }
                // Only the collection bits of the member's flags reach the generated field, joined
                // with the language's OR operator.
                FlagSet propertyFlags = member.FlagSet & PropertyFlagMask;
                string propertyExpression = propertyFlags.CodeExpression(orOperator);
                string parameterComments = member.ConstructComments(lang);
                // Fragments that a case does not assign stay empty and are appended as nothing
                // below.
                switch (member.ActualQuantity)
                {
                    case ItemQuantity.One:
                        // A calculated single property gets only a computed field and a getter: no
                        // storage, reading, messaging or setter.
                        if (property != null && property.Calculation.Length > 0)
                        {
                            field = Snippet("FieldCalculated", member.Source, memberTypeName,
                                member.Name, property.Calculation, parameterComments);
                            getDestinationValue = Snippet("GetMemberValue", member.Slot,
                                member.Name);                            
                        }
                        else if (member.MemberClass is ObjectClass)
                        {
                            string parent, setIt, setter;
                            // Associated references point to objects the class does not own, so
                            // the parent argument is `null` and no automatic creation is
                            // generated.
                            if (isAssociative)
                            {
                                parent = "null";
                                setIt = isVolatile ? "FieldVolatileSet" : "FieldAssociateSet";
                                setter = isSynced ? "" : Snippet(setIt, member.FieldName, member.Slot);
                                if (!isVolatile)
                                {
                                    dePersist = Snippet("DeAssociateScalar", member.FieldName, member.Slot);
                                    generalAccess = Snippet("CallTreeAssociated", member.Name, member.Slot);
                                }
                            }
                            else
                            {
                                // Owned references pass `this` as parent. They are created up
                                // front unless the type is `Persistent` or the member is Optional.
                                parent = "this";
                                setIt = isVolatile ? "FieldVolatileAdoptSet" : "FieldAdoptSet";
                                setter = isSynced ? "" : Snippet(setIt, member.FieldName, member.Slot);
                                if (memberTypeName != "Persistent" && member.FlagSet.AllClear(FlagSet.Optional))
                                {
                                    initialisation = Snippet("CreateActualSingle", member.Name, memberTypeName);
                                }
                                if (!isVolatile)
                                {
                                    dePersist = Snippet("DePersistScalar", member.Name);
                                    generalAccess = Snippet("CallTreeScalar", member.Name, member.Slot);
                                }
                            }
                            field = Snippet("FieldPointer", member.Source, memberTypeName, member.FieldName, member.Name,
                                parent, setter, parameterComments);
                            if (!isVolatile)
                            {
                                // References are read through `ReadIReference` from the
                                // class-prefixed column, with an empty default expression.
                                readFromSource = Snippet("FillFieldFromDr", member.FieldName, "", "ReadIReference", readSource);
                                updateParameter = Snippet("SetUpdateParameter", member.Name, member.FieldName);
                            }
                            setFromMessage = Snippet("SetFieldFromMsg", member.Slot, member.FieldName, "", "ReadIReference");
                            appendToMessage = Snippet("AppendFieldToMsg", member.Slot, member.FieldName);
                            getDestinationValue = Snippet("GetMemberValue", member.Slot, member.Name);
                            getFieldValue = Snippet("GetMemberValue", member.Slot, member.FieldName);
                            if (!isSynced)
                            {
                                setSourceValue = Snippet("SetMemberValue", member.Slot, member.Name, memberTypeName);
                                // Writing the raw field goes through the generic `IReference`
                                // type, while the named property uses the member's own type name.
                                setFieldValue = Snippet("SetMemberValue", member.Slot, member.FieldName, "IReference");
                            }
                        }
                        else
                        {
                            // Any single member whose class is not an object class is treated as a
                            // data class here, so another class kind would fail this cast.
                            DataClass dataClass = (DataClass)member.MemberClass;
                            BaseDataType dataBase = dataClass.BaseDataType;
                            string read = dataBase.ReadMethodName;
                            string defaultExpression = "";
                            string setIt = isVolatile ? "FieldVolatileSet" : "FieldSet";
                            string setter = isSynced ? "" : Snippet(setIt, member.FieldName);
                            // Multi-valued data classes use the multi-value field template, and
                            // all others use the scalar one.
                            string expression = dataClass.IsMultiValue ? "FieldMultiValue" : "FieldScalar";
                            field = Snippet(expression, member.Source, memberTypeName, member.FieldName,
                                member.Name, setter, parameterComments);
                            // Text fields start as an empty string and byte-array binaries as
                            // empty bytes; other data types get no initialisation.
                            if (dataBase.IsText())
                            {
                                initialisation = Snippet("CreateEmptyString", member.FieldName);
                            }
                            else if (dataBase.IsBinary() && dataBase.SystemType() == typeof(byte[]))   // an image is no array
                            {
                                initialisation = Snippet("CreateEmptyBytes", member.FieldName);
                            }
                            if (!isVolatile)
                            {
                                readFromSource = Snippet("FillFieldFromDr", member.FieldName, defaultExpression, read, readSource);
                                updateParameter = Snippet("SetUpdateParameter", member.Name, member.FieldName);
                            }
                            setFromMessage = Snippet("SetFieldFromMsg", member.Slot, member.FieldName, defaultExpression, read);
                            appendToMessage = Snippet("AppendFieldToMsg", member.Slot, member.FieldName);
                            getDestinationValue = Snippet("GetMemberValue", member.Slot, member.Name);
                            getFieldValue = Snippet("GetMemberValue", member.Slot, member.FieldName);
                            if (!isSynced)
                            {
                                // Data members use the datum setter snippet with their own type
                                // for both the property and the raw field.
                                setSourceValue = Snippet("SetDatumValue", member.Slot, member.Name, memberTypeName);
                                setFieldValue = Snippet("SetDatumValue", member.Slot, member.FieldName, memberTypeName);
                            }
                        }
                        break;
                    case ItemQuantity.Several:
                        if (property != null && property.Calculation.Length > 0)
                        {
                            field = Snippet("FieldSeveralCalculated", member.Source, memberTypeName,
                                member.Name, property.Calculation, parameterComments);
                            getDestinationValue = Snippet("GetMemberValue", member.Slot, member.Name);
                        }
                        else                        
                        {
                            // Volatile collections get neither a creation step nor a de-persist
                            // step, only the field and the call-tree access.
                            if (isVolatile)
                            {
                                field = Snippet("FieldSeveralVolatile", member.Source, memberTypeName,
                                    member.FieldName, member.Name, propertyExpression, member.Slot, parameterComments);
                                generalAccess = Snippet(operationFormat, member.Name, member.Slot);
                            }
                            else
                            {
                                field = Snippet("FieldSeveral", member.Source, memberTypeName,
                                    member.FieldName, member.Name, propertyExpression, member.Slot, parameterComments);
                                // Persisted collections are created with their slot and later
                                // de-persisted by element type and name.
                                collectionCreation = Snippet("CreateCollection", member.FieldName,
                                    member.Name, memberTypeName, member.Slot);
                                dePersist = Snippet("DePersistCollection", memberTypeName, member.Name);
                                generalAccess = Snippet(operationFormat, member.Name, member.Slot);
                            }
                            getDestinationValue = Snippet("GetMemberValue", member.Slot, member.Name);
                            getFieldValue = Snippet("GetMemberValue", member.Slot, member.FieldName);
                        }
                        break;
                    case ItemQuantity.Many:
                        // Many-valued members get a field first, then extra lookup methods are
                        // appended to the same field text.
                        field = Snippet("FieldMany", member.Source, memberTypeName,
                                member.FieldName, member.Name, propertyExpression,
                                member.Slot, parameterComments);
                        ObjectClass mco = (ObjectClass)member.MemberClass;
                        string accessName;
                        // Walks the element class and each base class up to, but not including,
                        // the root. Each Discriminative member there adds one access method.
                        for (ObjectClass sourceClass = mco; !sourceClass.IsRootClass;
                            sourceClass = sourceClass.BaseObjectClass)
                        {
                            foreach (Member sourceMember in sourceClass.Members)
                            {
                                if (sourceMember.FlagSet.AllSet(FlagSet.Discriminative))
                                {
                                    string accessTemplate;
                                    // A member that is also Distinctive identifies a single
                                    // element, so the method is named from the PascalCased
                                    // singular name. Otherwise the name is the member name plus
                                    // `With`: `Orders` and `Status` give `OrdersWithStatus`.
                                    if (sourceMember.FlagSet.AllSet(FlagSet.Distinctive))
                                    {
                                        accessTemplate = lang.Snippet("MethodOneOfManyAccess");
                                        accessName = Utl.PascalCase(member.SingularName) + "With" + sourceMember.Name;
                                    }
                                    else
                                    {
                                        accessTemplate = lang.Snippet("MethodSeveralOfManyAccess");
                                        accessName = member.Name + "With" + sourceMember.Name;
                                    }
                                    field += Utl.Format(accessTemplate, memberTypeName, accessName,
                                        member.FieldName, member.Name, member.Slot, sourceMember.Name);
                                }
                            }
                        }
                        // When the element class has discriminative members, a `<Name>Like` method
                        // is added (for example `OrdersLike`), using the diverse template for
                        // Diverse members.
                        if (mco.DiscrimCount > 0)
                        {
                            accessName = member.Name + "Like";
                            string accessTemplate = isDiverse ?
                                "MethodDiverseDiscriminativeAccess" : "MethodDiscriminativeAccess";
                            field += Snippet(accessTemplate,
                                    memberTypeName, accessName, member.Name, member.Slot, "discriminate");
                        }
                        generalAccess = Snippet(operationFormat, member.Name, member.Slot);
                        getDestinationValue = Snippet("GetMemberValue", member.Slot, member.Name);
                        break;
                    case ItemQuantity.Selected:
                        // Selected members are view-backed, so the member class is cast to
                        // `ViewClass` to obtain the select parameters and their comments.
                        ViewClass viewClass = (ViewClass)member.MemberClass;
                        string methodParameters = viewClass.SelectMethodParameters(lang);
                        string viewParameters = viewClass.GetSelectedParameters(lang);
                        string valueComments = viewClass.SelectParameterComments(lang);
                        field = Snippet("FieldSelected", member.Source, memberTypeName,
                               member.FieldName, member.Name, methodParameters,
                               viewParameters, valueComments, parameterComments, member.Slot);
                        getDestinationValue = Snippet("GetMemberValue", member.Slot, member.Name);
                        break;
                }
                // Fragments are appended in member declaration order, so the generated sections
                // follow the model's member order.
                fieldDefinitions += field;
                readFromSources += readFromSource;
                standardParameters += updateParameter;
                setUpFieldsFromMessage += setFromMessage;
                appendFieldsToMessage += appendToMessage;
                initialisations += initialisation;
                collectionCreations += collectionCreation;
                dePersistings += dePersist;
                generalAccesses += generalAccess;
                getDestinationValues += getDestinationValue;
                setSourceValues += setSourceValue;
                getFieldValues += getFieldValue;
                setFieldValues += setFieldValue;
            }
            // Key constants are placed after all field definitions.
            fieldDefinitions += keyDefinition;
            string classExpression = objectClass.ClassFlagSet.CodeExpression(orOperator);
            // A derived class also persists and messages its base-class reference, reading it from
            // column `<Class>_parent`.
            if (objectClass.HasBaseClass)
            {
                readFromSources += Snippet("FillFieldFromDr", "baseClassReference", "", "ReadIReference",
                    objectClassName + "_parent");
                fieldDefinitions += Snippet("ParentPointerProperty", objectClassName);
                // The base reference occupies the slot just before the class's first member slot;
                // for example, `FirstSlot` 5 puts it in slot 4.
                int messagePart = objectClass.FirstSlot - 1;
                setUpFieldsFromMessage += Snippet("SetFieldFromMsg", messagePart, "baseClassReference", "",
                    "ReadIReference");
                appendFieldsToMessage += Snippet("AppendFieldToMsg", messagePart, "baseClassReference"); 
            }
            if (objectClass.ClassOfParent != null)
            {
                // The typed parent field is placed in front of all other field definitions.
                fieldDefinitions = Snippet("FieldTypedParent",
                    objectClass.ClassOfParent.Name) + fieldDefinitions;
            }
            // These expressions list the Nominative and Discriminative members for the template's
            // textual and discriminating output.
            string textual = AnnotationExpression(objectClass, FlagSet.Nominative, "NominativeText");
            string discriminal = AnnotationExpression(objectClass, FlagSet.Discriminative, "DiscriminativeText");
            // With AllowOrder, the orderable snippet is appended to the base class name, so both
            // the developer file and the generated file receive it.
            if (objectClass.ClassFlagSet.AllSet(FlagSet.AllowOrder)) baseObjectClass += Snippet("AddIorderable");
            string devdef = Snippet("TemplateDevCodeFile", model.Name, objectClassName, baseObjectClass);
            string path = objectClassName + lang.CodeFileExtension;
            model.WriteItemFile(path, null, devdef);

            // The template is chosen by precedence: view classes first, then volatile classes,
            // then the standard template.
            string templateOption = objectClass is ViewClass ? "TemplateViewClassCodeFile" :
            objectClass.ClassFlagSet.AllSet(FlagSet.Volatile) ? "TemplateVolatileCodeFile" : "TemplateCodeFile";
            // Positional arguments: this order must match the placeholder numbers in each of the
            // three templates.
            string gendef = Snippet(templateOption, model.Name, objectClassName, baseObjectClass, package.Name,
                classExpression, readFromSources, standardParameters, setUpFieldsFromMessage,
                appendFieldsToMessage, initialisations, collectionCreations, dePersistings,
                generalAccesses, getDestinationValues, setSourceValues, getFieldValues, setFieldValues,
                keyOrdinal, secondaryIndex, fieldDefinitions, keyLookup, textual, discriminal);

            string genPath = objectClassName + ".gen" + lang.CodeFileExtension;
            model.WriteItemFile(genPath, path, gendef, true);
        }

        /// <summary>
        /// Shortens type names for generated code. `System.String` becomes `String`, but
        /// `System.Collections.Generic.List` stays whole because its last dot is not at index 6.
        /// With model `Shop`, `Shop.Order` becomes `Order`, while `Shop.Sub.Item` and `ShopX.Item`
        /// stay whole.
        /// </summary>
        private string MemberTypeString(Member member)
        {
            string typeName = member.MemberClass.TargetTypeName;
            string moduleName = package.Model.Name;
            if (typeName.StartsWith("System.") && typeName.LastIndexOf(".") == 6) return typeName.Substring(7);
            else if (typeName.StartsWith(moduleName) &&
                typeName.LastIndexOf(".") == moduleName.Length) return typeName.Substring(moduleName.Length + 1);
            else return typeName;
        }
        /// <summary>
        /// Builds a suffix of comma-prefixed member expressions for members carrying all of `flags`
        /// that are either volatile or data members. For example, text `Name` plus integer `Age`
        /// gives `, Name, Age.ToString()`, and no matches give an empty string.
        /// </summary>
        private string AnnotationExpression(ObjectClass objectClass, FlagSet flags, string propertyName)
        {
            StringBuilder str = new StringBuilder();
            foreach (Member m in objectClass.Members)
            {
                if (m.FlagSet.AllSet(flags) &&
                    (m.FlagSet.AllSet(FlagSet.Volatile) || m.IsDataMember))
                {
                    if (m.IsDataMember)
                    {
                        str.Append(", ");
                        str.Append(m.Name);
                        // Non-text data members are converted with `ToString()` so every listed
                        // part is text.
                        if (!(m.MemberClass as DataClass).BaseDataType.IsText()) str.Append(".ToString()");
                    }
                    else if (m.IsObjectMember)
                    {
                        str.Append(", ");
                        str.Append(m.Name);
                        str.Append('.');
                        str.Append(propertyName);
                    }
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Writes the `The` class holding one property per singleton persistent class, passing
        /// `true` as the final write argument.
        /// </summary>
        internal void GenerateTheTheClass()
        {
            StringBuilder singletons = new StringBuilder();
            // When the package is named `Ixdevex`, the class becomes internal and no singleton
            // properties are added, so the template receives an empty list.
            bool isDevelopmentTool = package.Name == "Ixdevex";
            string accessibility = isDevelopmentTool ? "internal" : "public";
            foreach (PersistentClass persistent in package.PersistentClasses)
            {
                ObjectClass objClass = persistent as ObjectClass;
                if (objClass != null && objClass.ClassFlagSet.AllSet(FlagSet.Singleton) &&
                    !isDevelopmentTool)
                {
                    string template = "SingletonProperty";
                    singletons.Append(Snippet(template, objClass.Name, Utl.CamelCase(objClass.FriendlyName)));
                }
            }
            string def = Snippet("TemplateSingletonClass", model.Name, accessibility, singletons);
            model.WriteItemFile("The" + lang.CodeFileExtension, null, def, true);
        }

        /// <summary>
        /// Fills the start-up template with the module and package names and writes it into the
        /// start-up module.
        /// </summary>
        internal void GenerateStartUpClass()
        {
            string template = "TemplateStartUp", def;
            def = Snippet(template, model.Name, desktopUi.Name, controller.Name, package.StartUp.Name, package.Name, package.FriendlyName);
            string path = "StartUp" + lang.CodeFileExtension;
            package.StartUp.WriteItemFile(path, null, def);
        }

        /// <summary>
        /// Writes the controller initialisation file into the controller module from the model,
        /// controller and package names.
        /// </summary>
        internal void GenerateInitialiseControllerClass()
        {
            string template = "TemplateInitialiseController", def;
            def = Snippet(template, model.Name, controller.Name, package.Name);
            string path = "InitialiseController" + lang.CodeFileExtension;
            controller.WriteItemFile(path, null, def);
        }

        /// <summary>
        /// Generates operation files for every object class's operation groups while spreading
        /// progress over the `start..end` range.
        /// </summary>
        internal void GenerateControllerClasses(float start, float end)
        {
            List<ObjectClass> classes = new List<ObjectClass>();
            foreach (PersistentClass pc in package.PersistentClasses)
            {
                ObjectClass oc = pc as ObjectClass;
                if (oc != null)
                    classes.Add(oc);
            }
            ObjectClass itsObjectClass = Persistent.ItsObjectClass;
            // The class returned by `Persistent.ItsObjectClass` is always processed, even when the
            // package does not list it. This also keeps the count at least 1 for the division.
            if (!classes.Contains(itsObjectClass)) classes.Add(itsObjectClass);
            float position = start;
            float increment = (end - start) / classes.Count;
            foreach (ObjectClass objectClass in classes)
            {
                ObjectClass oc = objectClass;
                // The position is advanced before each report, so the reports end exactly at
                // `end`: with start 20, end 60 and 4 classes they are 30, 40, 50 and 60.
                SetStatus("Generating operation classes for " + oc.FriendlyName, position += increment);
                foreach (Member member in oc.Members)
                {
                    OperationGroup group = member as OperationGroup;
                    if (group != null) GenerateGroupClasses(group);
                }
            }
        }
        /// <summary>
        /// Child groups are handled first. The group file is then loaded from the UI and controller
        /// modules, or created from a template when absent, and is updated in place.
        /// </summary>
        private void GenerateGroupClasses(OperationGroup operationGroup)
        {
            foreach (OperationGroup child in operationGroup.OperationGroups)
            {
                GenerateGroupClasses(child);
            }
            // Without a desktop UI module, no UI file is touched and `uiContent` stays null.
            bool generateGroupsInUi = desktopUi != null;
            string path = operationGroup.Name + "Operations" + lang.CodeFileExtension;
            string moduleName = package.Model.Name;
            string uiContent = null;
            if (generateGroupsInUi)
            {
                uiContent = desktopUi.ReadItemFile(path);
                if (uiContent == null)
                {
                    uiContent = Utl.Format(lang.Snippet("TemplateUiGroupOperations"),
                        moduleName, desktopUi.Name, operationGroup.Name);
                }
            }
            string functionalContent = controller.ReadItemFile(path);
            if (functionalContent == null)
            {
                functionalContent = Utl.Format(lang.Snippet("TemplateControllerGroupOperations"),
                    moduleName, controller.Name, operationGroup.Name);
            }
            bool uiDifferent = false;
            bool functionalDifferent = false;
            foreach (Operation operation in operationGroup.Operations)
            {
                // A method is inserted only when its marker is absent, so existing code in the
                // file is kept as written.
                if (operation.DontGenerate()) continue;
                string insertionMarker = Utl.Format(lang.Snippet("MarkerPresence"), operation.Name);
                // Every generated operation gets a presence method in the UI file, inserted at the
                // member insertion marker.
                if (generateGroupsInUi && !uiContent.Contains(insertionMarker))
                {
                    string template = operation.StandardOperation ? "MethodPresenceStandard" : "MethodPresence";
                    string method = Utl.Format(lang.Snippet(template),
                        operation.FriendlyName, operationGroup.ParentObjectClass.Name, operation.Name);
                    string insertionPoint = lang.Snippet("MarkerInsertMember");
                    int position = Utl.MatchPosition(uiContent, insertionPoint);
                    uiContent = uiContent.Insert(position, method);
                    uiDifferent = true;
                }
                // The execute method goes to the UI file or the controller file depending on where
                // the operation runs. With no UI module, UI-run operations are skipped by the null
                // check.
                string content = operation.ExecutesInUi ? uiContent : functionalContent;
                insertionMarker = Utl.Format(lang.Snippet("MarkerExecute"), operation.Name);
                if (content != null && !content.Contains(insertionMarker))
                {
                    string template = operation.StandardOperation ? "MethodExecuteStandard" : "MethodExecute";
                    string method = Utl.Format(lang.Snippet(template),
                        operation.FriendlyName, operationGroup.Name, operation.Name,
                        operation.FormalParameters(lang), operation.ActualParameters(lang));
                    string insertionPoint = lang.Snippet("MarkerInsertMember");
                    int position = Utl.MatchPosition(content, insertionPoint);
                    if (operation.ExecutesInUi)
                    {
                        // The inserted text is stored back into whichever content variable it came
                        // from, so later operations see earlier insertions.
                        uiContent = content.Insert(position, method);
                        uiDifferent = true;
                    }
                    else
                    {
                        functionalContent = content.Insert(position, method);
                        functionalDifferent = true;
                    }
                }
            }
            // A file is rewritten only when at least one method was inserted into it.
            if (generateGroupsInUi && uiDifferent) desktopUi.WriteItemFile(path, null, uiContent, true);
            if (functionalDifferent) controller.WriteItemFile(path, null, functionalContent, true);
        }

        /// <summary>
        /// Generates desktop code for nested sub-layouts first, then for every other layout of each
        /// object class, and creates the UI initialisation file once.
        /// </summary>
        internal void GenerateDesktopUiClasses()
        {
            ui.SetStatus("Generating layout classes", 5.0F);
            List<Layout> subLayouts = new List<Layout>();
            int layoutCount = 0;
            foreach (PersistentClass persistent in package.PersistentClasses)
            {
                ObjectClass objClass = persistent as ObjectClass;
                if (objClass != null)
                {
                    layoutCount += objClass.Layouts.Count;
                    foreach (Layout layout in objClass.Layouts)
                    {
                        foreach (Placement placement in layout.Placements)
                        {
                            Layout subLayout = placement.SubLayout;
                            Format format = placement.Format;
                            // Only sub-layouts placed with a nested format are collected, and each
                            // appears once however many placements use it.
                            if (subLayout != null && format != null &&
                                format.NestedLayout && !subLayouts.Contains(subLayout))
                                subLayouts.Add(subLayout);
                        }
                    }
                }
            }
            float position = 10.0F;
            // Progress runs from 10 toward 95 in equal steps per layout. With no layouts the float
            // division yields infinity, but no status call is then made.
            float increment = 85.0F / layoutCount;
            // Shadows the field with the same package language.
            TargetLanguage lang = package.TargetLanguage;
            foreach (Layout sublayout in subLayouts)
            {
                Layout layout = sublayout;
                ui.SetStatus("Generating layout " + layout.FriendlyName, position += increment);
                FormBuilder.GenerateCode(lang, layout, ModuleType.DesktopUi);
            }
            foreach (PersistentClass persistent in package.PersistentClasses)
            {
                ObjectClass objClass = persistent as ObjectClass;
                if (objClass != null)
                {
                    foreach (Layout layout in objClass.Layouts)
                    {
                        // Layouts already generated as sub-layouts are skipped, so none is
                        // generated twice.
                        if (!subLayouts.Contains(layout))
                        {
                            ui.SetStatus("Generating layout " + layout.FriendlyName, position += increment);
                            FormBuilder.GenerateCode(lang, layout, ModuleType.DesktopUi);
                        }
                    }
                }
            }

            string path = "InitialiseUserInterface" + lang.CodeFileExtension;
            IndexedList<ObjectClass> singletons = package.FindSingletons();
            // The initialisation file is created only when the module does not already contain it,
            // and is never overwritten.
            if (!desktopUi.ContainsItem(path))
            {
                // The first control layout among the singleton classes is shown, followed by its
                // class's tree layout. Because that layout comes from a singleton, the count check
                // always passes on this branch.
                Layout layout1 = this.FirstControlLayout(singletons);
                string initialisations = string.Empty;
                if (layout1 != null)
                {
                    initialisations = Utl.Format(lang.Snippet("ShowControlLayout"),
                        layout1.ParentObjectClass.Name, layout1.Name);
                    ObjectClass parent = layout1.ParentObjectClass;
                    if (singletons.Count > 0)
                        initialisations += Utl.Format(lang.Snippet("ShowTreeLayout"), parent.Name);
                }
                else if (singletons.Count > 0)
                    initialisations = Utl.Format(lang.Snippet("ShowTreeLayout"), singletons[0].Name);
                string devdef = Utl.Format(lang.Snippet("TemplateInitialiseUserInterface"),
                    package.Model.Name, desktopUi.Name, package.Name, initialisations);
                desktopUi.WriteItemFile(path, null, devdef);
            }
        }
        /// <summary>
        /// Returns the first Control-type layout in class order and then layout order, or null when
        /// there is none.
        /// </summary>
        private Layout FirstControlLayout(IndexedList<ObjectClass> classes)
        {
            foreach (ObjectClass objClass in classes)
            {
                foreach (Layout layout in objClass.Layouts)
                    if (layout.LayoutType == LayoutType.Control) return layout;
            }
            return null;
        }
        /// <summary>
        /// Keeps the last message and forwards it only when a UI is attached.
        /// `GenerateDesktopUiClasses` calls the UI directly instead.
        /// </summary>
        private void SetStatus(string message, float percentComplete)
        {
            this.status = message;
            if (ui != null) ui.SetStatus(message, percentComplete);
        }
    }
}
