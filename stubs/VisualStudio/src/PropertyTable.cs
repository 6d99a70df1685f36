/*
 * Part of the stand-in for Visual Studio (see stubs/README.md): the Properties collections of the
 * automation model. Each property reads, and where the host lets it, writes, the state it names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;

namespace VisualStudioStandIn
{
    public class PropertyTable : StandInObject, Properties
    {
        private readonly List<PropertyEntry> properties = new List<PropertyEntry>();

        internal void Add(string name, Func<object> get, Action<object> set = null)
        {
            properties.Add(new PropertyEntry(name, get, set));
        }

        /// <summary>
        /// Takes only a property name: a non-string index fails the cast, whereas the host's
        /// Properties.Item also accepts a 1-based position.
        /// </summary>
        public Property Item(object index)
        {
            foreach (PropertyEntry property in properties)
                if (property.Name == (string)index)
                    return property;
            throw new ArgumentException("No property named " + index, "index");
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    public class PropertyEntry : StandInObject, Property
    {
        private readonly string name;
        private readonly Func<object> get;
        private readonly Action<object> set;

        internal PropertyEntry(string name, Func<object> get, Action<object> set)
        {
            this.name = name;
            this.get = get;
            this.set = set;
        }

        public string Name { get { return name; } }

        public object Value
        {
            get { return get(); }
            set
            {
                if (set == null)
                    throw new InvalidOperationException("Property " + name + " is read-only");
                set(value);
            }
        }
    }
}
