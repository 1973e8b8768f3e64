// Stand-in (C1.Framework element engine): the nearest parent of a type, in its generic form.
namespace C1.Framework
{
    public partial class Element
    {
        /// <summary>The nearest parent that is a <typeparamref name="T"/> (null: none).</summary>
        public T GetParent<T>() where T : Element
        {
            for (Element e = Parent; e != null; e = e.Parent)
            {
                T t = e as T;
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
