// Stand-in for the management console's framework: the task lists that a page shows beside it.
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Microsoft.Web.Management.Client
{
    public abstract class TaskList
    {
        public abstract ICollection GetTaskItems();
    }

    public sealed class TaskListCollection : Collection<TaskList>
    {
    }

    public abstract class TaskItem
    {
        protected TaskItem(string text)
        {
            Text = text;
            Enabled = true;
        }

        public string Text { get; private set; }

        public bool Enabled { get; set; }
    }

    public enum MessageTaskItemType
    {
        None,
    }

    public sealed class MessageTaskItem : TaskItem
    {
        /// <summary>
        /// Type, category and tool tip are dropped here, unlike the real item.
        /// </summary>
        public MessageTaskItem(MessageTaskItemType messageType, string message, string category, string toolTip)
            : base(message)
        {
        }
    }
}

namespace Microsoft.Web.Management.Client.Win32
{
    using Microsoft.Web.Management.Client;

    public sealed class MethodTaskItem : TaskItem
    {
        public MethodTaskItem(string methodName, string text, string category)
            : this(methodName, text, category, null, null)
        {
        }

        /// <summary>
        /// Category, description and image are dropped here, unlike the real item.
        /// </summary>
        public MethodTaskItem(string methodName, string text, string category, string description, Image image)
            : base(text)
        {
            MethodName = methodName;
        }

        public string MethodName { get; private set; }
    }
}
