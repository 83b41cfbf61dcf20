namespace UtilityClassLibrary
{
    /// <summary>
    /// A minimum and maximum pair; a new one holds default(T) in both.
    /// </summary>
    public class Limits<T>
    {
        private T min;
        private T max;

        public T Min
        {
            get { return min; }
            set { min = value; }
        }
        public T Max
        {
            get { return max; }
            set { max = value; }
        }

        public void Set(T min, T max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
