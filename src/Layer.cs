/*
 * Divides a rectangular area into a grid of fixed-size chunks and answers which chunk a position
 * falls in. GetChunkPos snaps a position to its chunk's corner. GetChunkArea builds the chunk
 * rectangle from that corner and, unless overhang was allowed at Create, swaps a chunk reaching
 * past the area for its overlap with the area. Instances come only from Create.
 */
using System;
using System.Linq;

namespace CALTAVIA.Common
{
    public class Layer
    {
        private Area mArea;
        private Pos mChunkSize;
        private bool mAllowOver;

        private Layer ()
        {
        }

        /// <summary>
        /// 获取子区域宽度
        /// </summary>
        public int ChunkWidth {
            get {
                return mChunkSize.Col;
            }
        }

        /// <summary>
        /// 获取子区域高
        /// </summary>
        public int ChunkHeight {
            get {
                return mChunkSize.Row;
            }
        }

        /// <summary>
        /// 获取子区域大小
        /// </summary>
        public Pos ChunkSize {
            get {
                return mChunkSize;
            }
        }

        public static Layer Create (Area area, Pos chunkSize, bool allowOver = false)
        {
            return new Layer {
                mArea = area,
                mChunkSize = chunkSize,
                mAllowOver = allowOver
            };
        }

        /// <summary>
        /// 获取指定位置所属的子区域左上角
        /// </summary>
        /// <returns>The chunk position.</returns>
        /// <param name="pos">Position.</param>
        public Pos? GetChunkPos (Pos pos)
        {
            if (!mArea.Contains (pos)) {
                return null;
            }
            var p = mArea.GetLocalPos (pos).Value;
            // Integer division and then multiplication snap each local coordinate down to a
            // multiple of the chunk size. Local (7,3) with chunk size (4,4) gives (4,0), which is
            // then offset by the area's Position. A zero chunk width or height makes this division
            // throw.
            var col = (p.Col / mChunkSize.Col) * mChunkSize.Col;
            var row = (p.Row / mChunkSize.Row) * mChunkSize.Row;
            return Pos.Create (col, row).Add (mArea.Position);
        }

        /// <summary>
        /// 获取包含指定位置的子区域
        /// </summary>
        /// <returns>The area.</returns>
        /// <param name="pos">Position.</param>
        public Area? GetChunkArea (Pos pos)
        {
            var p = GetChunkPos (pos);
            if (p.IsNull ()) {
                return null;
            }
            var ca = Area.Create (p.Value, mChunkSize.Col, mChunkSize.Row);
            // With allowOver the full chunk is returned even when it extends beyond the layer's
            // area.
            if (mAllowOver) {
                return ca;
            } else {
                // Only the far edges are compared; a chunk running past MaxCol or MaxRow is
                // replaced by the result of GetOverlaps with the layer's area.
                if (ca.MaxCol > mArea.MaxCol || ca.MaxRow > mArea.MaxRow) {
                    return ca.GetOverlaps (mArea);
                } else {
                    return ca;
                }
            }
        }
    }
}
