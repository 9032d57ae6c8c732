using System;

namespace CALTAVIA.Common
{
    /// <summary>
    /// A rectangle of positions: Position is its top-left corner, width counts columns and height
    /// counts rows.
    /// </summary>
    public struct Area
    {
        private Pos mPosition;
        private int mWidth;
        private int mHeight;

        /// <summary>
        /// 左上角
        /// </summary>
        public Pos Position {
            get {
                return mPosition;
            }
        }

        /// <summary>
        /// The last column inside the area.
        /// </summary>
        public int MaxCol {
            get {
                return mPosition.Col + mWidth - 1;
            }
        }

        /// <summary>
        /// The last row inside the area.
        /// </summary>
        public int MaxRow {
            get {
                return mPosition.Row + mHeight - 1;
            }
        }

        /// <summary>
        /// 创建区域
        /// </summary>
        public static Area Create (Pos position, int width, int height)
        {
            return new Area {
                mPosition = position,
                mWidth = width,
                mHeight = height
            };
        }

        public bool Contains (Pos pos)
        {
            return pos.Col >= mPosition.Col && pos.Col <= MaxCol
                && pos.Row >= mPosition.Row && pos.Row <= MaxRow;
        }

        /// <summary>
        /// The position relative to the top-left corner, or null outside the area.
        /// </summary>
        public Pos? GetLocalPos (Pos pos)
        {
            if (!Contains (pos)) {
                return null;
            }
            return pos - mPosition;
        }

        /// <summary>
        /// The rectangle both areas share, or null where they do not meet.
        /// </summary>
        public Area? GetOverlaps (Area other)
        {
            var col = Math.Max (mPosition.Col, other.mPosition.Col);
            var row = Math.Max (mPosition.Row, other.mPosition.Row);
            var maxCol = Math.Min (MaxCol, other.MaxCol);
            var maxRow = Math.Min (MaxRow, other.MaxRow);
            if (col > maxCol || row > maxRow) {
                return null;
            }
            return Create (Pos.Create (col, row), maxCol - col + 1, maxRow - row + 1);
        }
    }
}
