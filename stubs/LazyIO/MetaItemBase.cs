// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    public abstract class MetaItemBase : IMetaItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// Four bytes unless a field type says otherwise.
        /// </summary>
        public virtual int Size
        {
            get { return 4; }
        }

        public abstract void Read(EndianReader br);
        public abstract void Write(EndianWriter bw);

        /// <summary>
        /// The name, followed by " (description)" when there is one.
        /// </summary>
        public static string GetNameLabel(IMetaItem item)
        {
            if (string.IsNullOrEmpty(item.Description))
                return item.Name;
            return item.Name + " (" + item.Description + ")";
        }
    }
}
