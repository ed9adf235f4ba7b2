// Stand-in for the ap<TValue, TText> pair of the CommonClass library, which is not in this
// repository: a value and the text shown for it, bound to a ComboBox through "Value" and "Text".
namespace CommonClass
{
    public class ap<TValue, TText>
    {
        public ap(TValue value, TText text)
        {
            Value = value;
            Text = text;
        }

        public TValue Value { get; set; }
        public TText Text { get; set; }
    }
}
