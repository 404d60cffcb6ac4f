/*
 * Holds three values of any types, set once by the constructor.
 */
namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// Three values kept together.
    /// </summary>
    public class Turple<T1, T2, T3>
    {
        public Turple(T1 elem1, T2 elem2, T3 elem3)
        {
            Elem1 = elem1;
            Elem2 = elem2;
            Elem3 = elem3;
        }

        /// <summary>
        /// The setters are private, so code outside the class cannot reassign the elements.
        /// </summary>
        public T1 Elem1 { get; private set; }
        public T2 Elem2 { get; private set; }
        public T3 Elem3 { get; private set; }
    }
}
