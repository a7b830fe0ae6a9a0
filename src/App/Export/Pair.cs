namespace App.Export
{
    /// <summary>
    /// Two values carried together, as the serializers hand an element and its saved content
    /// to the XML writers.
    /// </summary>
    public class Pair<T1, T2>
    {
        private readonly T1 first;
        private readonly T2 second;

        public Pair(T1 first, T2 second)
        {
            this.first = first;
            this.second = second;
        }

        public T1 First()
        {
            return first;
        }

        public T2 Second()
        {
            return second;
        }
    }
}
