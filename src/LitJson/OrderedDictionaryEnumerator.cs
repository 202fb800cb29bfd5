/*
 * Adapts a generic enumerator of string-keyed JsonData pairs to the non-generic
 * IDictionaryEnumerator interface, so code expecting DictionaryEntry items can walk the pairs;
 * every member only reads or advances the wrapped enumerator.
 */
namespace LitJson
{
    // Internal use, used to iterate over the dictionary in a defined order.
    // Keys are ordered in the same way as they were added.
    internal class OrderedDictionaryEnumerator : System.Collections.IDictionaryEnumerator
    {
        /// <summary>
        /// Wrapped enumerator; its position is the only state this class has.
        /// </summary>
        private System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, JsonData>> list_enumerator;

        public OrderedDictionaryEnumerator(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }


        public object Current
        {
            get { return Entry; }
        }


        public System.Collections.DictionaryEntry Entry
        {
            get
            {
                System.Collections.Generic.KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                // A new DictionaryEntry is built from Key and Value on each read, so Current boxes
                // a fresh struct every time.
                return new System.Collections.DictionaryEntry(curr.Key, curr.Value);
            }
        }


        public object Key
        {
            get { return list_enumerator.Current.Key; }
        }


        public object Value
        {
            get { return list_enumerator.Current.Value; }
        }


        public bool MoveNext()
        {
            return list_enumerator.MoveNext();
        }

        /// <summary>
        /// Reset only delegates, so it behaves exactly as the wrapped enumerator's Reset does.
        /// </summary>
        public void Reset()
        {
            list_enumerator.Reset();
        }
    }
}
