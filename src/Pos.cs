/*
 * Represents a grid coordinate as a column/row pair. No member changes it after creation: every
 * operation returns a new Pos, and only Create writes the fields. Arithmetic operators work per
 * axis, with an int operand applied to both axes, and division leaves a component at 0 instead of
 * dividing by zero. Equality and the == operator compare both fields, and the hash is built from
 * the same two fields.
 */
using System;

namespace CALTAVIA.Common
{
    public struct Pos
    {
        /// <summary>
        /// Diagonal constants whose column and row are equal; P2 is column 2, row 2.
        /// </summary>
        public static readonly Pos P0 = Create(0, 0);
        public static readonly Pos  P1 = Create(1, 1);
        public static readonly Pos  P2 = Create(2, 2);
        public static readonly Pos  P3 = Create(3, 3);

        private int mCol;
        private int mRow;

        /// <summary>
        /// 列
        /// </summary>
        /// <value>The col.</value>
        public int Col {
            get {
                return mCol;
            }
        }

        /// <summary>
        /// 行
        /// </summary>
        /// <value>The row.</value>
        public int Row {
            get {
                return mRow;
            }
        }

        /// <summary>
        /// 创建位置
        /// </summary>
        /// <returns>The create.</returns>
        /// <param name="col">Col.</param>
        /// <param name="row">Row.</param>
        public static Pos Create(int col, int row) {
            // Column comes first in the arguments; passing (row, col) gives a transposed position.
            return new Pos {
                mRow = row,
                mCol = col,
            };
        }

        /// <summary>
        /// 增加指定位置偏移
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="c">C.</param>
        /// <param name="r">The red component.</param>
        public Pos Add(int c, int r) {
            // Offsets add to each axis separately: (2,3).Add(1,-1) gives (3,2).
            return Create(this.Col + c, this.Row + r);
        }

        /// <summary>
        /// 增加指定位置偏移
        /// </summary>
        /// <returns>The add.</returns>
        /// <param name="p">P.</param>
        public Pos Add(Pos p) {
            return this.Add(p.Col, p.Row);
        }

        /// <summary>
        /// 减少指定位置偏移
        /// </summary>
        /// <returns>The sub.</returns>
        /// <param name="c">C.</param>
        /// <param name="r">The red component.</param>
        public Pos Sub(int c, int r) {
            return Create(this.Col - c, this.Row - r);
        }

        /// <summary>
        /// 减少指定位置偏移
        /// </summary>
        /// <returns>The sub.</returns>
        /// <param name="p">P.</param>
        public Pos Sub(Pos p) {
            return this.Sub(p.Col, p.Row);
        }

        /// <summary>
        /// 计算hashCode
        /// </summary>
        /// <returns>hash</returns>
        public override int GetHashCode() {
            // Uses the same two fields that Equals compares, so equal positions give equal hashes.
            return CommonUtils.ComputeHashCode(mRow, mCol);
        }

        public override bool Equals(object obj) {
            // Only a boxed Pos can be equal; null or any other type gives false.
            if(obj is Pos) {
                var p = (Pos)obj;
                return this.mRow == p.mRow && this.mCol == p.mCol;
            }
            return false;
        }

        public static Pos operator +(Pos l, Pos r) {
            return l.Add(r);
        }

        public static Pos operator +(Pos l, int r) {
            // An int operand applies to both axes: (2,3) + 1 is (3,4). The int subtraction works
            // the same way.
            return l.Add(r, r);
        }

        public static Pos operator -(Pos l, Pos r) {
            return l.Sub(r);
        }

        public static Pos operator -(Pos l, int r) {
            return l.Sub(r, r);
        }

        public static Pos operator -(Pos l) {
            return Pos.Create(-l.mCol, -l.mRow);
        }

        public static Pos operator *(Pos l, Pos r) {
            // Component-wise, not a vector product: (2,3) * (4,5) is (8,15).
            return Pos.Create(l.mCol * r.mCol, l.mRow * r.mRow);
        }

        public static Pos operator *(Pos l, int r) {
            return Pos.Create(l.mCol * r, l.mRow * r);
        }

        /// <summary>
        /// Each axis uses integer division, which truncates toward zero. A zero divisor on one axis
        /// sets that component to 0, so (7,9) / (2,0) is (3,0).
        /// </summary>
        public static Pos operator /(Pos l, Pos r) {
            int rr = 0;
            int rc = 0;
            if(r.mRow != 0) {
                rr = l.mRow / r.mRow;
            }
            if(r.mCol != 0) {
                rc = l.mCol / r.mCol;
            }
            return Pos.Create(rc, rr);
        }

        public static Pos operator /(Pos l, int r) {
            int rr = 0;
            int rc = 0;
            // A zero divisor gives P0 rather than throwing; otherwise (7,9) / 2 is (3,4).
            if(r != 0) {
                rr = l.mRow / r;
            }
            if(r != 0) {
                rc = l.mCol / r;
            }
            return Pos.Create(rc, rr);
        }

        public static bool operator ==(Pos l, Pos r) {
            // Delegates to Equals, which boxes the right-hand Pos.
            return l.Equals(r);
        }

        public static bool operator !=(Pos l, Pos r) {
            return !l.Equals(r);
        }

        public override string ToString ()
        {
            return string.Format ("Pos[col:{0}, row:{1}]", mCol, mRow);
        }
    }
}
