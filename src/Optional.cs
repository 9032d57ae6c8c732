/*
 * Wraps a value together with a flag saying whether it is set, so results such as Stream.GetFirst
 * can report no value without relying on null. The flag is recomputed from the value's IsNotNull
 * check whenever a value is stored. The default struct, exposed as NULL, has no value. Conversions
 * let a plain T be used wherever an Optional<T> is expected, and Equals compares against either a
 * bare T or another Optional.
 */
using System;

namespace CALTAVIA.Common
{
    /// <summary>
    /// 可选类型
    /// </summary>
    public struct Optional<T>
    {
        public static readonly Optional<T> NULL = new Optional<T>();

        private T mValue;
        private bool mHasValue;

        public Optional(T value) {
            this.mValue = value;
            // HasValue comes from IsNotNull rather than being set to true, so wrapping a value
            // that check rejects gives the same empty result as NULL.
            mHasValue = value.IsNotNull();
        }

        public T Value {
            get {
                return mValue;
            }
            // Like any member of a struct, this changes only the copy it is invoked on.
            set {
                this.mValue = value;
                mHasValue = value.IsNotNull();
            }
        }

        /// <summary>
        /// 是否已赋值
        /// </summary>
        /// <value><c>true</c> 已赋值; otherwise, <c>false</c>.</value>
        public bool HasValue {
            get {
                return mHasValue;
            }
        }

        /// <summary>
        /// 获取已赋值的值或类型的默认值
        /// </summary>
        /// <returns>The value.</returns>
        public T GetValueOrDefault ()
        {
            // The fallback is null for reference types and zero for numeric types.
            return GetValueOrDefault (default(T));
        }

        /// <summary>
        /// 获取已赋值的值或指定值
        /// </summary>
        /// <returns>The or default.</returns>
        /// <param name="defaultValue">Default value.</param>
        public T GetValueOrDefault (T defaultValue)
        {
            if (HasValue) {
                return mValue;
            }
            return defaultValue;
        }

        public override string ToString ()
        {
            if (HasValue) {
                return Value.ToString ();
            } else {
                return "null";
            }
        }

        public override int GetHashCode ()
        {
            // Every empty Optional hashes to 0, in line with empty ones comparing equal.
            if (HasValue) {
                    return Value.GetHashCode ();
            } else {
                    return 0;
            }
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <returns><c>true</c> 相等; otherwise, <c>false</c>.</returns>
        /// <param name="obj">Object.</param>
        public override bool Equals (object obj)
        {
            // An empty Optional equals null and any other empty Optional.
            if (!HasValue && (obj.IsNull() || obj is Optional<T> && !((Optional<T>)obj).HasValue)) {
                    return true;
            }
            // A present value matches both forms: Optional<string>("a") equals "a" and equals
            // another Optional holding "a".
            if (obj is T) {
                    if (HasValue) {
                            if (Value.Equals (obj)) {
                                    return true;
                            }
                    }
            } else if (obj is Optional<T>) {
                    var o = (Optional<T>)obj;
                    if (HasValue && o.HasValue) {
                            if (Value.Equals (o.Value)) {
                                    return true;
                            }
                    }
            }
            return false;
        }

        /// <summary>
        /// Lets methods declared to return Optional&lt;T&gt; simply return a T, as GetFirst does.
        /// </summary>
        public static implicit operator Optional<T>(T value) {
            return new Optional<T>(value);
        }

        public static explicit operator T(Optional<T> value) {
            // Returns the stored value even when empty, so an empty Optional converts to
            // default(T) instead of throwing.
            return value.Value;
        }
    }
}
