using System;
using System.Text;
using System.Collections.Generic;
using Ixdevex.UI;

namespace Ixdevex
{
    public partial class ControlProperty
    {
        #region Internal

        // A copy that is not persisted, with copies of the style properties.
        private ControlProperty Copy()
        {
            ControlProperty copy = new ControlProperty(name, isCellStyle, propertyExpression);
            copy.languageDependent = languageDependent;
            copy.eventHandler = eventHandler;
            foreach (ControlProperty styleProperty in StyleControlProperties)
                copy.StyleControlProperties.Add(styleProperty.Copy());
            return copy;
        }

        // The two integers of the named property's expression, as in a point or a size.
        private static bool Get2IntValues(IndexedList<ControlProperty> properties, string name, TargetLanguage language, out int i1, out int i2)
        {
            ControlProperty property = properties[NameKey, name];
            if (property != null)
                return Utl.Get2IntParameters(language, property.PropertyExpression, out i1, out i2);
            i1 = i2 = 0;
            return false;
        }

        internal ControlProperty(string name, bool isCellStyle, string propertyExpression) : this()
        {
            this.name = name;
            this.isCellStyle = isCellStyle;
            this.propertyExpression = propertyExpression;
        }

        /// <summary>
        /// Adds to a control's properties a copy of each property of an implementation that the
        /// control does not have yet; the properties the control has are kept as they are.
        /// </summary>
        internal static void MergeProperties(TargetLanguage language, IndexedList<ControlProperty> implementationProperties, IndexedList<ControlProperty> controlProperties)
        {
            foreach (ControlProperty property in implementationProperties)
                if (controlProperties[NameKey, property.Name] == null)
                    controlProperties.Add(property.Copy());
        }

        /// <summary>
        /// The bounds of a control from its Location and Size properties; false when it has not
        /// both.
        /// </summary>
        internal static bool FindBounds(IndexedList<ControlProperty> properties, TargetLanguage language, out PRectangle bounds)
        {
            int x, y, width, height;
            if (Get2IntValues(properties, "Location", language, out x, out y)
             && Get2IntValues(properties, "Size", language, out width, out height))
            {
                bounds = new PRectangle(x, y, width, height);
                return true;
            }
            bounds = new PRectangle();
            return false;
        }

        /// <summary>
        /// The size of a container from its Size property; false, with the size unchanged, when
        /// it has none.
        /// </summary>
        internal static bool FindSize(IndexedList<ControlProperty> properties, TargetLanguage language, ref PSize size)
        {
            int width, height;
            if (!Get2IntValues(properties, "Size", language, out width, out height))
                return false;
            size = new PSize(width, height);
            return true;
        }

        /// <summary>
        /// Appends the statement that assigns this property of the target, in the target
        /// language.
        /// </summary>
        internal void DesktopAssignment(StringBuilder statements, TargetLanguage language, string target)
        {
            int nextCellStyleObject = 1;
            DesktopAssignment(statements, language, target, statements, ref nextCellStyleObject);
        }

        /// <summary>
        /// Appends the statement that assigns this property of the target, in the target language
        /// (snippet "PropertyAssignment", or "EventAssignment" for an event handler; parameters:
        /// target, property name, expression).  A language dependent expression is the name of the
        /// language's snippet that holds it.  A cell style property gets a new style object
        /// (snippets "CellStyleObject" with its number, "CellStyleCreation" with its name, added
        /// to the creation statements), whose own properties are assigned before it is.
        /// </summary>
        internal void DesktopAssignment(StringBuilder statements, TargetLanguage language, string target,
            StringBuilder creationStatements, ref int nextCellStyleObject)
        {
            string expression = languageDependent ? language.Snippet(propertyExpression) : propertyExpression;
            if (isCellStyle)
            {
                expression = Utl.Format(language.Snippet("CellStyleObject"), nextCellStyleObject++);
                creationStatements.Append(Utl.Format(language.Snippet("CellStyleCreation"), expression));
                foreach (ControlProperty styleProperty in StyleControlProperties)
                    styleProperty.DesktopAssignment(statements, language, expression, creationStatements, ref nextCellStyleObject);
            }

            string assignment = language.Snippet(eventHandler ? "EventAssignment" : "PropertyAssignment");
            statements.Append(Utl.Format(assignment, target, name, expression));
        }

        #endregion

        #region Public
        #endregion
    }
}
