/*
 * Loads a mesh from a binary buffer into position, normal and index arrays and a GPU Batch, then
 * draws it with one of four GL draw calls picked by the type of the current render pass. The
 * constructor reads the counts and data, copies them into theBatch and only then calls
 * initDrawCalls, so every draw call exists before Draw can run. Draw uses an identity world matrix
 * on every call. The emissive pass draws nothing, and the Uno.Scenes depth pass reuses the shaded
 * draw call with colour writes masked.
 */
using Uno;
using Uno.Collections;
using Uno.IO;
using Uno.UX;
using Uno.Diagnostics;
using Uno.Graphics;

using Uno.Scenes;
using Uno.Scenes.Geometries;
using Uno.Compiler.ExportTargetInterop;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

using Lorsara.CalreTec;

using Uno.Scenes.Gizmo;
using Uno.Scenes.Batching;
using Uno.Scenes.ShadingModes;

namespace Tg2014_2
{
    public class OBJFile
    {

        /// <summary>
        /// CPU copies kept after loading; positions are already shifted and scaled by the
        /// constructor, normals are stored as read.
        /// </summary>
        public Float3[] positions;
        public Float3[] normals;
        public ushort[] indices;
        public Batch theBatch;

        /// <summary>
        /// Sent as uniform 2 of the diffuse draw; set once in initDrawCalls.
        /// </summary>
        Float4 pixelColor;
        GLDrawCall diffuseDraw;
        GLDrawCall normalDepthDraw;
        GLDrawCall depthDraw;
        GLDrawCall shadedDraw;

        /// <summary>
        /// Chooses the draw call from Context.Pass; a pass matching none of the checked types draws
        /// nothing.
        /// </summary>
        public void Draw()
        {
            // With an identity world, world times ViewProjection is just ViewProjection and the
            // inverse-transpose is identity.
            var world = Float4x4.Identity;

            if (Context.Pass is DiffuseShininessPass)
            {
                var frustum = Context.Camera.Frustum;
                diffuseDraw.LineWidth = 1f;
                diffuseDraw.CullFace = PolygonFace.None;
                diffuseDraw.Use();
                diffuseDraw.Attrib(0, theBatch.Positions.DataType, theBatch.Positions.VertexBuffer, theBatch.Positions.StrideInBytes, 0);
                diffuseDraw.Uniform(1, Matrix.Mul(world, frustum.ViewProjection));
                diffuseDraw.Uniform(2, pixelColor);
                diffuseDraw.Draw(theBatch.VertexCount, theBatch.Indices.DataType, theBatch.Indices.IndexBuffer);
            }
            else if (Context.Pass is NormalDepthPass)
            {
                var frustum = Context.Camera.Frustum;
                normalDepthDraw.LineWidth = 1f;
                normalDepthDraw.CullFace = PolygonFace.None;
                normalDepthDraw.Use();
                normalDepthDraw.Attrib(0, theBatch.Positions.DataType, theBatch.Positions.VertexBuffer, theBatch.Positions.StrideInBytes, 0);
                normalDepthDraw.Attrib(1, theBatch.Normals.DataType, theBatch.Normals.VertexBuffer, theBatch.Normals.StrideInBytes, 0);
                // The X, Y and Z of the view matrix's first three rows form its upper-left 3x3
                // block, which drops the fourth component of each row.
                var row0 = frustum.View[0];
                var row1 = frustum.View[1];
                var row2 = frustum.View[2];
                normalDepthDraw.Uniform(2, new Float3x3(new Float3(row0.X, row0.Y, row0.Z), new Float3(row1.X, row1.Y, row1.Z), new Float3(row2.X, row2.Y, row2.Z)));
                // Near plane and depth span go in as two uniforms, e.g. near 1 and far 101 give 1
                // and 100.
                normalDepthDraw.Uniform(3, frustum.ZNear);
                normalDepthDraw.Uniform(4, frustum.ZFar - frustum.ZNear);
                normalDepthDraw.Uniform(5, Matrix.Mul(world, frustum.ViewProjection));
                normalDepthDraw.Uniform(6, Matrix.Mul(world, frustum.View));
                normalDepthDraw.Uniform(7, Matrix.Transpose(Matrix.Invert(world)));
                normalDepthDraw.Draw(theBatch.VertexCount, theBatch.Indices.DataType, theBatch.Indices.IndexBuffer);
            }
            else if (Context.Pass is Lorsara.CalreTec.DepthPass)
            {
                var frustum = Context.Camera.Frustum;
                depthDraw.LineWidth = 1f;
                depthDraw.CullFace = PolygonFace.None;
                depthDraw.Use();
                depthDraw.Attrib(0, theBatch.Positions.DataType, theBatch.Positions.VertexBuffer, theBatch.Positions.StrideInBytes, 0);
                depthDraw.Uniform(1, frustum.ZNear);
                depthDraw.Uniform(2, frustum.ZFar - frustum.ZNear);
                depthDraw.Uniform(3, Matrix.Mul(world, frustum.ViewProjection));
                depthDraw.Uniform(4, Matrix.Mul(world, frustum.View));
                depthDraw.Draw(theBatch.VertexCount, theBatch.Indices.DataType, theBatch.Indices.IndexBuffer);
            }
            else if (Context.Pass is EmissivePass)
            {
                // Nothing is drawn for the emissive pass.
                return;
            }
            else if (Context.Pass is Uno.Scenes.DepthPass)
            {
                // Colour writes are turned off so this pass fills only depth, and back on after
                // the draw, so later DefaultPass draws with shadedDraw write colour.
                shadedDraw.WriteRed = false;
                shadedDraw.WriteGreen = false;
                shadedDraw.WriteBlue = false;
                shadedDraw.WriteAlpha = false;
                drawShaded(world);
                shadedDraw.WriteRed = true;
                shadedDraw.WriteGreen = true;
                shadedDraw.WriteBlue = true;
                shadedDraw.WriteAlpha = true;
            }
            else if (Context.Pass is DefaultPass)
            {
                drawShaded(world);
            }
        }

        /// <summary>
        /// Shared by the Uno.Scenes depth pass and the default pass; which colour channels are
        /// written is left to the caller's mask.
        /// </summary>
        void drawShaded(Float4x4 world)
        {
            shadedDraw.LineWidth = 1f;
            shadedDraw.CullFace = PolygonFace.None;
            shadedDraw.Use();
            shadedDraw.Attrib(0, theBatch.Positions.DataType, theBatch.Positions.VertexBuffer, theBatch.Positions.StrideInBytes, 0);
            shadedDraw.Attrib(1, theBatch.Normals.DataType, theBatch.Normals.VertexBuffer, theBatch.Normals.StrideInBytes, 0);
            shadedDraw.Uniform(2, Context.Camera.Transform.AbsolutePosition);
            shadedDraw.Uniform(3, Matrix.Mul(world, Context.Camera.Frustum.ViewProjection));
            shadedDraw.Uniform(4, Matrix.Transpose(Matrix.Invert(world)));
            shadedDraw.Draw(theBatch.VertexCount, theBatch.Indices.DataType, theBatch.Indices.IndexBuffer);
        }

        void initDrawCalls()
        {
            // RGB is white; alpha packs two floats: Math.Sqrt(0.18333334) is about 0.428, and the
            // length of (1,1,1) is about 1.732, which Saturate clamps to 1.
            pixelColor = new Float4(new Float3(1f, 1f, 1f), BufferPacker.PackTwoFloats(Math.Sqrt(0.18333334f), Math.Saturate(Vector.Length(new Float3(1f)))));
            // Each draw call wraps a program fetched from BundleRegistry and cast to GLProgram.
            diffuseDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(55));
            normalDepthDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(56));
            depthDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(57));
            shadedDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(59));
        }

        public OBJFile(Buffer buffer)
        {
            var b = new BufferReader(buffer);

            // Layout: a long vertex count, six floats per vertex (position then normal), a long
            // index count, then one int per index.
            var numVertices = b.ReadLong();
            positions = new Float3[(int)numVertices];
            normals = new Float3[(int)numVertices];

            for (int i = 0; i < numVertices; i++)
            {
              // Reads run left to right as X, Y, Z; Y is lowered by 7 and the whole vector scaled
              // by 20, so (1, 8, 0) becomes (20, 20, 0).
              positions[i] = new Float3(b.ReadFloat(), b.ReadFloat()-7.0f, b.ReadFloat())*20.0f;
              normals[i]   = new Float3(b.ReadFloat(), b.ReadFloat(), b.ReadFloat());
            }

            var numIndices = b.ReadLong();
            indices = new ushort[(int)numIndices];

            for(int i = 0; i < numIndices; i++)
                indices[i] = (ushort)(b.ReadInt()-1);

            // The batch is sized to the loaded counts, then filled in the same vertex and index
            // order as the arrays.
            theBatch = new Batch(positions.Length, indices.Length, true);
            for (int i = 0; i < positions.Length; i++)
            {
                theBatch.Positions.Write(positions[i]);
                theBatch.Normals.Write(normals[i]);
            }
            for (int i = 0; i < indices.Length; i++)
                theBatch.Indices.Write(indices[i]);

            initDrawCalls();
        }
    }
}
