namespace CALTAVIA.Common
{
    /// <summary>
    /// Small helpers shared by the whole library.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// A nullable struct without a value is boxed as null, so it counts as null too.
        /// </summary>
        public static bool IsNull (this object obj)
        {
            return obj == null;
        }

        public static bool IsNotNull (this object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// A null or empty array is blank.
        /// </summary>
        public static bool IsNotBlank (this object[] array)
        {
            return array != null && array.Length > 0;
        }

        /// <summary>
        /// Fills the {0}-style placeholders from args, as string.Format does.
        /// </summary>
        public static string Formatx (this string format, params object[] args)
        {
            return string.Format (format, args);
        }

        /// <summary>
        /// The order of the values changes the hash, so (1, 2) and (2, 1) hash differently.
        /// </summary>
        public static int ComputeHashCode (params int[] values)
        {
            var hash = 17;
            foreach (var v in values) {
                hash = unchecked (hash * 31 + v);
            }
            return hash;
        }
    }
}
