/*
 * Builds a flat mesh in the XY plane from integer grid rectangles, scaled by cellWidth and
 * cellHeight, with the texture repeated every textureCellWidth by textureCellHeight cells. Callers
 * get a builder from NewQuads, add rectangles with AddQuad, and call End, which replaces the
 * drawer's rectangles and regenerates the mesh in UpdateMesh. Each rectangle is cut at
 * texture-tile borders into one mesh quad per tile, so UVs stay within a single tile's 0..1
 * square. An attached MeshCollider is repointed at the rebuilt mesh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class PlaneDrawer : MonoBehaviour
    {
        [SerializeField]
        private float cellWidth;
        [SerializeField]
        private float cellHeight;

        [SerializeField]
        private int textureCellWidth = 1;
        [SerializeField]
        private int textureCellHeight = 1;

        private MeshFilter meshFilter;
        private List<IntQuad> quads;
        /// <summary>
        /// Captured once in Awake, so cell size changes after Awake don't affect the mesh.
        /// </summary>
        private Vector3 vectorScaler;

        private void Awake()
        {
            quads = new List<IntQuad>();
            meshFilter = GetComponent<MeshFilter>();
            meshFilter.mesh = new Mesh();
            vectorScaler = new Vector3(cellWidth, cellHeight, 0);
        }

        /// <summary>
        /// The mesh was created in Awake and isn't freed with the GameObject, so it is destroyed
        /// here.
        /// </summary>
        private void OnDestroy()
        {
            meshFilter.mesh.Clear();
            Destroy(meshFilter.mesh);
        }

        public PlaneDrawerQuads NewQuads()
        {
            return new PlaneDrawerQuads(this);
        }

        /// <summary>
        /// Collects rectangles for one rebuild; nothing reaches the drawer until End, which hands
        /// over this builder's own list rather than a copy.
        /// </summary>
        public class PlaneDrawerQuads
        {
            private readonly PlaneDrawer target;
            private readonly List<IntQuad> quads;

            internal PlaneDrawerQuads(PlaneDrawer target)
            {
                this.target = target;
                this.quads = new List<IntQuad>();
            }

            /// <summary>
            /// When the new rectangle starts exactly where the last one ends, on the same row and
            /// with the same height, its width is added to last instead of appending an entry, e.g.
            /// x 0 width 2 followed by x 2 width 3.
            /// </summary>
            public PlaneDrawerQuads AddQuad(IntQuad quad)
            {
                if(this.quads.Count > 0)
                {
                    IntQuad last = this.quads[this.quads.Count - 1];
                    if(last.position.y == quad.position.y && last.size.y == quad.size.y
                        && last.position.x + last.size.x == quad.position.x)
                    {
                        last.size.x += quad.size.x;
                        return this;
                    }
                }

                this.quads.Add(quad);
                return this;
            }

            public void End()
            {
                target.quads = this.quads;
                target.UpdateMesh();
            }
        }

        /// <summary>
        /// Adds a collider sharing the current mesh only if none exists; UpdateMesh reassigns it on
        /// later rebuilds.
        /// </summary>
        public void AddCollider()
        {

            if(gameObject.GetComponent<MeshCollider>() == null)
            {
                MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
                meshCollider.sharedMesh = meshFilter.sharedMesh;
            }
        }

        void UpdateMesh()
        {
            // Zero tile sizes are forced to 1 because they are used below as loop steps, modulo
            // divisors and UV divisors.
            if(textureCellWidth == 0)
            {
                textureCellWidth = 1;
            }
            if(textureCellHeight == 0)
            {
                textureCellHeight = 1;
            }
            List<Vector3> vertives = new List<Vector3>();
            List<Vector2> textureUvs = new List<Vector2>();
            List<int> triangles = new List<int>();

            int quadCount = quads.Count;
            for(int i = 0; i < quadCount; i++)
            {
                IntQuad quad = quads[i];

                PointOnSquareWithOffset minPoint = GetPointWithOffset(quad.position, false);
                // The max corner is resolved with right set, so a corner on a tile border ends the
                // previous tile and no empty tile is emitted.
                PointOnSquareWithOffset maxPoint = GetPointWithOffset(quad.position + quad.size, true);

                for(int x = minPoint.squarePosition.x; x <= maxPoint.squarePosition.x; x += textureCellWidth)
                {
                    for(int y = minPoint.squarePosition.y; y <= maxPoint.squarePosition.y; y += textureCellHeight)
                    {
                        // Only the first tile in each direction starts at the rectangle's offset,
                        // and only the last ends at its offset; inner tiles span a whole tile.
                        // With tile width 4 and x from 6 to 11, tile 4 covers 6..8 and tile 8
                        // covers 8..11.
                        IntPoint quadPointMinOffset = new IntPoint(
                            x != minPoint.squarePosition.x ? 0 : minPoint.offset.x,
                            y != minPoint.squarePosition.y ? 0 : minPoint.offset.y);
                        IntPoint quadPointMaxOffset = new IntPoint(
                            x != maxPoint.squarePosition.x ? textureCellWidth : maxPoint.offset.x,
                            y != maxPoint.squarePosition.y ? textureCellHeight : maxPoint.offset.y);

                        vertives.Add(Vector3.Scale(
                            new Vector3(x + quadPointMinOffset.x, y + quadPointMinOffset.y, 0),
                            vectorScaler));
                        vertives.Add(Vector3.Scale(
                            new Vector3(x + quadPointMaxOffset.x, y + quadPointMinOffset.y, 0),
                            vectorScaler));
                        vertives.Add(Vector3.Scale(
                            new Vector3(x + quadPointMaxOffset.x, y + quadPointMaxOffset.y, 0),
                            vectorScaler));
                        vertives.Add(Vector3.Scale(
                            new Vector3(x + quadPointMinOffset.x, y + quadPointMaxOffset.y, 0),
                            vectorScaler));

                        // Offsets within the tile divided by the tile size, so each tile samples
                        // its own part of the same texture square.
                        textureUvs.Add(new Vector2(
                            (float)quadPointMinOffset.x / textureCellWidth,
                            (float)quadPointMinOffset.y / textureCellHeight));
                        textureUvs.Add(new Vector2(
                            (float)quadPointMaxOffset.x / textureCellWidth,
                            (float)quadPointMinOffset.y / textureCellHeight));
                        textureUvs.Add(new Vector2(
                            (float)quadPointMaxOffset.x / textureCellWidth,
                            (float)quadPointMaxOffset.y / textureCellHeight));
                        textureUvs.Add(new Vector2(
                            (float)quadPointMinOffset.x / textureCellWidth,
                            (float)quadPointMaxOffset.y / textureCellHeight));

                        // Vertices go min-min, max-min, max-max, min-max; triangles 0-3-2 and
                        // 0-2-1 run clockwise seen from the negative z side, which Unity renders
                        // as the front face.
                        triangles.Add(vertives.Count - 4);
                        triangles.Add(vertives.Count - 1);
                        triangles.Add(vertives.Count - 2);

                        triangles.Add(vertives.Count - 4);
                        triangles.Add(vertives.Count - 2);
                        triangles.Add(vertives.Count - 3);
                    }
                }
            }

            // Clearing first means the old triangle indices aren't checked against a new, possibly
            // shorter, vertex array.
            meshFilter.sharedMesh.Clear();
            meshFilter.sharedMesh.vertices = vertives.ToArray();
            meshFilter.sharedMesh.uv = textureUvs.ToArray();
            meshFilter.sharedMesh.triangles = triangles.ToArray();

            MeshCollider collider = gameObject.GetComponent<MeshCollider>();
            if(collider != null)
            {
                collider.sharedMesh = meshFilter.sharedMesh;
            }
        }

        private struct PointOnSquareWithOffset
        {
            public IntPoint squarePosition;
            public IntPoint offset;
        }

        /// <summary>
        /// Splits a coordinate into the start of its texture tile and the offset inside it. Integer
        /// division truncates toward zero, so a negative coordinate is moved one tile down: with
        /// tile width 4, -3 becomes tile -4, offset 1. With right set, a border such as 8 becomes
        /// tile 4, offset 4.
        /// </summary>
        private PointOnSquareWithOffset GetPointWithOffset(IntPoint position, bool right)
        {
            PointOnSquareWithOffset result = new PointOnSquareWithOffset();

            result.squarePosition.x = (position.x / textureCellWidth) * textureCellWidth;
            result.squarePosition.y = (position.y / textureCellHeight) * textureCellHeight;
            result.offset.x = Mathf.Abs(position.x) % textureCellWidth;
            result.offset.y = Mathf.Abs(position.y) % textureCellHeight;

            if(result.offset.x == 0)
            {
                if(right)
                {
                    result.squarePosition.x -= textureCellWidth;
                    result.offset.x = textureCellWidth;
                }
            }
            else
            {
                if(position.x < 0)
                {
                    result.squarePosition.x -= textureCellWidth;
                    result.offset.x = textureCellWidth - result.offset.x;
                }
            }

            if(result.offset.y == 0)
            {
                if(right)
                {
                    result.squarePosition.y -= textureCellHeight;
                    result.offset.y = textureCellHeight;
                }
            }
            else
            {
                if(position.y < 0)
                {
                    result.squarePosition.y -= textureCellHeight;
                    result.offset.y = textureCellHeight - result.offset.y;
                }
            }
            return result;
        }
    }
}
