using System.Collections.Generic;

namespace App.Export
{
    /// <summary>
    /// Compares two sequences part by part, as the natural sorts build them: a text split into
    /// its text and number runs, the number runs turned into int. The first unequal part decides;
    /// a sequence that ends first comes first. Where a number meets a text (a run too long for
    /// an int), the number comes first.
    /// </summary>
    public class SequenceComparer<T> : IComparer<IEnumerable<T>>
    {
        private readonly Comparer<T> comparer = Comparer<T>.Default;

        public int Compare(IEnumerable<T> x, IEnumerable<T> y)
        {
            using (IEnumerator<T> left = (x ?? new T[0]).GetEnumerator())
            using (IEnumerator<T> right = (y ?? new T[0]).GetEnumerator())
            {
                while (true)
                {
                    bool hasLeft = left.MoveNext();
                    bool hasRight = right.MoveNext();
                    if (!hasLeft && !hasRight)
                        return 0;
                    if (!hasLeft)
                        return -1;
                    if (!hasRight)
                        return 1;
                    int result = ComparePart(left.Current, right.Current);
                    if (result != 0)
                        return result;
                }
            }
        }

        private int ComparePart(T left, T right)
        {
            if (left != null && right != null && left.GetType() != right.GetType())
            {
                // Comparer.Default cannot compare an int with a string.
                if (left is string)
                    return 1;
                if (right is string)
                    return -1;
                return string.CompareOrdinal(left.ToString(), right.ToString());
            }
            return comparer.Compare(left, right);
        }
    }
}
