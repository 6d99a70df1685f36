using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Ixdevex.UI;

namespace Ixdevex
{
	/// <summary>
	/// Builds the starter data of a new domain, what the definition language can't say: layout
	/// styles, formats, target languages with their snippets, and the layouts of the package's
	/// screens. The data is the embedded file Starter.xml; each object is made through the
	/// model's own classes.
	/// <para>In the file an element names a class and makes an instance of it, or names a
	/// property of the object around it: a collection, whose elements are added to it, or an
	/// owned object, which is filled in place. Attributes set properties: text converts to the
	/// property's type, and a model object is found by its name among those already known.
	/// Text content sets the property "Text". &lt;Class Name="…"&gt; reaches a class of the
	/// package, whose layouts follow it.</para>
	/// </summary>
	internal class StarterData
	{
		internal const string ResourceName = "Starter.xml";

		private Package package;
		private Dictionary<string, Persistent> named = new Dictionary<string, Persistent>();

		private StarterData(Package package)
		{
			this.package = package;
		}

		/// <summary>Adds the starter data to the domain and the package.</summary>
		internal static void Build(Domain domain, Package package)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(Utl.ReadEmbeddedTextResource(typeof(StarterData).Assembly, ResourceName));
			StarterData data = new StarterData(package);
			foreach (XmlElement element in ChildElements(document.DocumentElement))
			{
				if (element.Name == "Class")
					data.Fill(package.PersistentClasses[PersistentClass.NameKey, element.GetAttribute("Name")], element);
				else
					data.Fill(element.Name == "Domain" ? (Persistent)domain : package, element);
			}
		}

		/// <summary>Sets the attributes of the element on the object, then its child elements.</summary>
		private void Fill(Persistent target, XmlElement element)
		{
			if (target == null)
				throw new IxdevexUserException("Starter data: no object for <{0} Name=\"{1}\">", element.Name, element.GetAttribute("Name"));
			Type type = target.GetType();
			foreach (XmlAttribute attribute in element.Attributes)
			{
				if (element.Name == "Class")
					continue;
				PropertyInfo property = type.GetProperty(attribute.Name);
				if (property == null)
					throw new IxdevexUserException("Starter data: {0} has no property {1}", type.Name, attribute.Name);
				property.SetValue(target, Convert(attribute.Value, property.PropertyType), null);
			}
			if (element.HasChildNodes && element.FirstChild is XmlCharacterData && !(element.FirstChild is XmlComment))
				type.GetProperty("Text").SetValue(target, element.InnerText, null);

			string name = type.GetProperty("Name") == null ? null : type.GetProperty("Name").GetValue(target, null) as string;
			if (!string.IsNullOrEmpty(name))
				named[type.Name + ":" + name] = target;

			foreach (XmlElement child in ChildElements(element))
			{
				if (child.Name == "Class")
				{
					Fill(package.PersistentClasses[PersistentClass.NameKey, child.GetAttribute("Name")], child);
					continue;
				}
				PropertyInfo property = type.GetProperty(child.Name);
				if (property == null)
					throw new IxdevexUserException("Starter data: {0} has no property {1}", type.Name, child.Name);
				object value = property.GetValue(target, null);
				if (value is IIxdevexList)
				{
					foreach (XmlElement item in ChildElements(child))
					{
						Persistent member = (Persistent)Activator.CreateInstance(ClassType(item.Name));
						((IIxdevexList)value).Add(member);
						Fill(member, item);
					}
				}
				else
				{
					if (value == null)
					{
						value = Activator.CreateInstance(property.PropertyType);
						property.SetValue(target, value, null);
					}
					Fill((Persistent)value, child);
				}
			}
		}

		private static Type ClassType(string className)
		{
			Type type = typeof(Persistent).Assembly.GetType("Ixdevex." + className);
			if (type == null)
				throw new IxdevexUserException("Starter data: no class {0}", className);
			return type;
		}

		/// <summary>Converts an attribute's text to the type of the property it sets.</summary>
		private object Convert(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type == typeof(PColor))
				return (PColor)ColorTranslator.FromHtml(text);
			if (type == typeof(PFont))
				return new PFont(text);
			if (typeof(Persistent).IsAssignableFrom(type))
			{
				Persistent found;
				if (!named.TryGetValue(type.Name + ":" + text, out found))
					throw new IxdevexUserException("Starter data: no {0} named {1}", type.Name, text);
				return found;
			}
			if (type.IsEnum)
				return Enum.Parse(type, text);
			MethodInfo parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);
			if (parse != null && type.GetInterface(typeof(IMultiValue).Name) != null)
				return parse.Invoke(null, new object[] { text });
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private static IEnumerable<XmlElement> ChildElements(XmlElement element)
		{
			foreach (XmlNode node in element.ChildNodes)
				if (node is XmlElement)
					yield return (XmlElement)node;
		}
	}
}
