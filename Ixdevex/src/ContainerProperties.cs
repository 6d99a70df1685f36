/*
 * Carries a collection's title, two flags and an operation name, and moves them through a Message.
 * The sender calls AppendToMessage, and the receiver rebuilds an instance with the same values by
 * calling ReadFromMessage.
 */
namespace Ixdevex
{
    public class ContainerProperties
    {
        private string title;
        private bool allowNew;
        private bool selectMultiple;
        private string operationName;

        public ContainerProperties(string title, bool allowNew, bool selectMultiple, string operationName)
        {
            this.title = title;
            this.allowNew = allowNew;
            this.selectMultiple = selectMultiple;
            this.operationName = operationName;
        }

        /// <summary>
        /// Leaves allowNew and selectMultiple false and operationName null, which are the field
        /// defaults.
        /// </summary>
        public ContainerProperties(string title)
        {
            this.title = title;
        }

        /// <summary>
        /// Used only by ReadFromMessage, which sets every field directly after construction.
        /// </summary>
        private ContainerProperties()
        {
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public bool AllowNew
        {
            get { return allowNew; }
            set { allowNew = value; }
        }

        public bool SelectMultiple
        {
            get { return selectMultiple; }
            set { selectMultiple = value; }
        }

        public string OperationName
        {
            get { return operationName; }
            set { operationName = value; }
        }

        internal void AppendToMessage(Message message)
        {
            // The write order is title, allowNew, selectMultiple, operationName. Reordering or
            // adding a field here without matching ReadFromMessage misaligns every later read.
            message.Append(title);
            message.Append(allowNew);
            message.Append(selectMultiple);
            message.Append(operationName);
        }

        internal static ContainerProperties ReadFromMessage(Message message)
        {
            ContainerProperties result = new ContainerProperties();
            // Reads a string, two booleans and a string, mirroring the writes in AppendToMessage.
            result.title = message.ReadString();
            result.allowNew = message.ReadBoolean();
            result.selectMultiple = message.ReadBoolean();
            result.operationName = message.ReadString();            
            return result;
        }
    }
}
