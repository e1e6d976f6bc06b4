/*
 * Renders a textured cube, scaled 2000 times about the world origin, with front faces culled so
 * that its inner faces show. The constructor loads the texture, then builds the mesh, the matrices
 * and one GL draw call per program. Each frame, OnDraw checks which pass the scene context is
 * running. It then feeds the matching draw call the cube's vertex data plus uniforms derived from
 * the camera. Uno.Scenes.DepthPass and DefaultPass share one draw call, the first with colour
 * writes turned off. Mesh, matrices and texture are set once and only read while drawing.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Content.Models;
using Uno.Collections;
using Lorsara.CalreTec;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;


using g = Uno.Graphics;

namespace Tg2014_2
{
    public class skybox : Node
    {
        Texture2D tex;

        protected override void OnDraw()
        {
            base.OnDraw();
            // The checks run in order and at most one branch runs per frame, so a pass matching
            // several types takes the first. Each branch sets render state, calls Use, binds
            // attributes, uniforms and the sampler by slot index, then calls Draw; those indices
            // must match what each program expects.
            if (Context.Pass is DiffuseShininessPass)
            {
                diffuseDraw.LineWidth = 1f;
                // Culling front faces keeps only the cube's inner faces, which are the ones facing
                // a viewer inside it.
                diffuseDraw.CullFace = PolygonFace.Front;
                // Slot 0 gets whether tex is set, so the program sees whether a texture is
                // present.
                diffuseDraw.Const(0, tex != null);
                diffuseDraw.Use();
                // Only Batches[0] is drawn in every pass; any other batch in the mesh is ignored.
                diffuseDraw.Attrib(1, mesh.Batches[0].Positions.DataType, mesh.Batches[0].Positions.VertexBuffer, mesh.Batches[0].Positions.StrideInBytes, 0);
                diffuseDraw.Attrib(2, mesh.Batches[0].TexCoord0s.DataType, mesh.Batches[0].TexCoord0s.VertexBuffer, mesh.Batches[0].TexCoord0s.StrideInBytes, 0);
                // pixelColor holds two floats packed into one, as built in initDrawCalls.
                diffuseDraw.Uniform(3, pixelColor);
                // The world matrix is only scalingMatrix, with no translation, so the cube stays
                // centred on the world origin.
                diffuseDraw.Uniform(4, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.ViewProjection));
                diffuseDraw.Sampler(5, tex);
                diffuseDraw.Draw(mesh.Batches[0].VertexCount, mesh.Batches[0].Indices.DataType, mesh.Batches[0].Indices.IndexBuffer);
            }
            else if (Context.Pass is NormalDepthPass)
            {
                normalDepthDraw.LineWidth = 1f;
                normalDepthDraw.CullFace = PolygonFace.Front;
                normalDepthDraw.Const(0, tex != null);
                normalDepthDraw.Use();
                normalDepthDraw.Attrib(1, mesh.Batches[0].Positions.DataType, mesh.Batches[0].Positions.VertexBuffer, mesh.Batches[0].Positions.StrideInBytes, 0);
                normalDepthDraw.Attrib(2, mesh.Batches[0].TexCoord0s.DataType, mesh.Batches[0].TexCoord0s.VertexBuffer, mesh.Batches[0].TexCoord0s.StrideInBytes, 0);
                normalDepthDraw.Attrib(3, mesh.Batches[0].Normals.DataType, mesh.Batches[0].Normals.VertexBuffer, mesh.Batches[0].Normals.StrideInBytes, 0);
                // The upper-left 3x3 of the view matrix, taken row by row, carries the rotation
                // part without the translation.
                normalDepthDraw.Uniform(4, new Float3x3(new Float3(Context.Camera.Frustum.View[0].XYZ), new Float3(Context.Camera.Frustum.View[1].XYZ), new Float3(Context.Camera.Frustum.View[2].XYZ)));
                normalDepthDraw.Uniform(5, Context.Camera.Frustum.ZNear);
                // A range is passed rather than ZFar itself; for example, ZNear 0.1 and ZFar 100.1
                // give 100.
                normalDepthDraw.Uniform(6, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
                normalDepthDraw.Uniform(7, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.ViewProjection));
                normalDepthDraw.Uniform(8, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.View));
                // For this uniform scale the inverse-transpose is a uniform scale of 1/2000, so
                // normals change length but not direction.
                normalDepthDraw.Uniform(9, worldInverseTranspose);
                normalDepthDraw.Sampler(10, tex);
                normalDepthDraw.Draw(mesh.Batches[0].VertexCount, mesh.Batches[0].Indices.DataType, mesh.Batches[0].Indices.IndexBuffer);
            }
            else if (Context.Pass is Lorsara.CalreTec.DepthPass)
            {
                depthDraw.LineWidth = 1f;
                depthDraw.CullFace = PolygonFace.Front;
                depthDraw.Const(0, tex != null);
                depthDraw.Use();
                depthDraw.Attrib(1, mesh.Batches[0].Positions.DataType, mesh.Batches[0].Positions.VertexBuffer, mesh.Batches[0].Positions.StrideInBytes, 0);
                depthDraw.Attrib(2, mesh.Batches[0].TexCoord0s.DataType, mesh.Batches[0].TexCoord0s.VertexBuffer, mesh.Batches[0].TexCoord0s.StrideInBytes, 0);
                depthDraw.Uniform(3, Context.Camera.Frustum.ZNear);
                depthDraw.Uniform(4, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
                depthDraw.Uniform(5, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.ViewProjection));
                depthDraw.Uniform(6, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.View));
                depthDraw.Sampler(7, tex);
                depthDraw.Draw(mesh.Batches[0].VertexCount, mesh.Batches[0].Indices.DataType, mesh.Batches[0].Indices.IndexBuffer);
            }
            else if (Context.Pass is EmissivePass)
            {
            }
            else if (Context.Pass is Uno.Scenes.DepthPass)
            {
                // Colour writes go off on the draw call shared with the default pass, and back on
                // after the draw, so the default pass below still writes colour.
                shadedDraw.WriteRed = false;
                shadedDraw.WriteGreen = false;
                shadedDraw.WriteBlue = false;
                shadedDraw.WriteAlpha = false;
                shadedDraw.LineWidth = 1f;
                shadedDraw.CullFace = PolygonFace.Front;
                shadedDraw.Const(0, tex != null);
                shadedDraw.Use();
                shadedDraw.Attrib(1, mesh.Batches[0].Positions.DataType, mesh.Batches[0].Positions.VertexBuffer, mesh.Batches[0].Positions.StrideInBytes, 0);
                shadedDraw.Attrib(2, mesh.Batches[0].TexCoord0s.DataType, mesh.Batches[0].TexCoord0s.VertexBuffer, mesh.Batches[0].TexCoord0s.StrideInBytes, 0);
                shadedDraw.Attrib(3, mesh.Batches[0].Normals.DataType, mesh.Batches[0].Normals.VertexBuffer, mesh.Batches[0].Normals.StrideInBytes, 0);
                shadedDraw.Uniform(4, Context.Camera.Transform.AbsolutePosition);
                shadedDraw.Uniform(5, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.ViewProjection));
                shadedDraw.Uniform(6, scalingMatrix);
                shadedDraw.Uniform(7, worldInverseTranspose);
                shadedDraw.Sampler(8, tex);
                shadedDraw.Draw(mesh.Batches[0].VertexCount, mesh.Batches[0].Indices.DataType, mesh.Batches[0].Indices.IndexBuffer);
                shadedDraw.WriteRed = true;
                shadedDraw.WriteGreen = true;
                shadedDraw.WriteBlue = true;
                shadedDraw.WriteAlpha = true;
            }
            else if (Context.Pass is DefaultPass)
            {
                shadedDraw.LineWidth = 1f;
                shadedDraw.CullFace = PolygonFace.Front;
                shadedDraw.Const(0, tex != null);
                shadedDraw.Use();
                shadedDraw.Attrib(1, mesh.Batches[0].Positions.DataType, mesh.Batches[0].Positions.VertexBuffer, mesh.Batches[0].Positions.StrideInBytes, 0);
                shadedDraw.Attrib(2, mesh.Batches[0].TexCoord0s.DataType, mesh.Batches[0].TexCoord0s.VertexBuffer, mesh.Batches[0].TexCoord0s.StrideInBytes, 0);
                shadedDraw.Attrib(3, mesh.Batches[0].Normals.DataType, mesh.Batches[0].Normals.VertexBuffer, mesh.Batches[0].Normals.StrideInBytes, 0);
                shadedDraw.Uniform(4, Context.Camera.Transform.AbsolutePosition);
                shadedDraw.Uniform(5, Matrix.Mul(scalingMatrix, Context.Camera.Frustum.ViewProjection));
                shadedDraw.Uniform(6, scalingMatrix);
                shadedDraw.Uniform(7, worldInverseTranspose);
                shadedDraw.Sampler(8, tex);
                shadedDraw.Draw(mesh.Batches[0].VertexCount, mesh.Batches[0].Indices.DataType, mesh.Batches[0].Indices.IndexBuffer);
            }
        }

        /// <summary>
        /// Filled once in initDrawCalls and sent only to the diffuse program.
        /// </summary>
        float pixelColor;
        /// <summary>
        /// Serves as the world matrix in every pass.
        /// </summary>
        Float4x4 scalingMatrix;
        Mesh mesh;
        /// <summary>
        /// Derived from scalingMatrix, so it must be recomputed if that scale ever changes.
        /// </summary>
        Float4x4 worldInverseTranspose;
        GLDrawCall diffuseDraw;
        GLDrawCall normalDepthDraw;
        GLDrawCall depthDraw;
        GLDrawCall emissiveDraw;
        GLDrawCall shadedDraw;
        void initDrawCalls()
        {
            // A cube vertex at (0.5, 0, 0) lands at (1000, 0, 0) in world space.
            scalingMatrix = Matrix.Scaling(new Float3(2000.0f, 2000.0f, 2000.0f));
            // The length of (1, 1, 1) is about 1.732, which Saturate clamps to 1, so the second
            // packed value is 1.
            pixelColor = BufferPacker.PackTwoFloats(Math.Sqrt(0.18333334f), Math.Saturate(Vector.Length(new Float3(1f, 1f, 1f))));
            // The cube is generated in code around the origin and shared by all passes.
            mesh = new Mesh(new ModelDrawable(MeshGenerator.CreateCube(new Float3(0f), 0.5f), null));
            // Computed once, because the scale never changes after construction.
            worldInverseTranspose = Matrix.Transpose(Matrix.Invert(scalingMatrix));
            // Each program is fetched by bundle index; the cast fails if the entry is not a
            // GLProgram.
            diffuseDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(66));
            normalDepthDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(67));
            depthDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(15));
            emissiveDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(58));
            shadedDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(68));
        }


        public skybox()
        {
            // The texture is fetched before initDrawCalls runs. The draw calls only read tex at
            // draw time, so this order is not required by them.
            tex = (Texture2D)BundleRegistry.Get(4);
            initDrawCalls();
        }
    }
}
