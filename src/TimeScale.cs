/*
 * Holds a shared time multiplier, initially 1, in a volatile field. Negative assignments are
 * ignored and zero is accepted.
 */
namespace CALTAVIA.Common
{
    public static class TimeScale
    {
        static volatile float mValue = 1.0f;

        public static float Value {
            get {
                return mValue;
            }
            set {
                if (value >= 0) {
                    mValue = value;
                }
            }
        }
    }
}
