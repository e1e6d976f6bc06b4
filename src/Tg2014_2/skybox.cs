using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Content.Models;
using Uno.Collections;
using Lorsara.CalreTec;


using g = Uno.Graphics;

namespace Tg2014_2
{
    /// <summary>
    /// Sky backdrop: a unit cube scaled to 2000 and drawn with front faces culled, so only its
    /// inside faces show from within. Each render pass gets its own draw call, and the emissive
    /// pass draws nothing.
    /// </summary>
    public class skybox : Node
    {
        Texture2D tex;

        protected override void OnDraw()
        {
            base.OnDraw();
            // The order of these checks matters if a pass type derives from another, because only
            // the first matching branch runs.
            if (Context.Pass is DiffuseShininessPass)
            {
                _draw_5a972375.LineWidth = 1f;
                // The camera sits inside the cube, so culling front faces keeps the inward-facing
                // back faces visible.
                _draw_5a972375.CullFace = PolygonFace.Front;
                // Constant 0 tells the shader whether a texture is bound, so a null texture still
                // draws, just without sampling.
                _draw_5a972375.Const(0, tex != null);
                _draw_5a972375.Use();
                _draw_5a972375.Attrib(1, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.StrideInBytes, 0);
                _draw_5a972375.Attrib(2, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.StrideInBytes, 0);
                _draw_5a972375.Uniform(3, OnDraw_PixelColor_5a972375_13_5_9);
                // The model matrix is only the scale, so the cube is centred on the world origin
                // and does not follow the camera.
                _draw_5a972375.Uniform(4, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.ViewProjection));
                _draw_5a972375.Sampler(5, tex);
                _draw_5a972375.Draw(OnDraw_Mesh_5a972375_5_0_11.Batches[0].VertexCount, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.IndexBuffer);
            }
            else if (Context.Pass is NormalDepthPass)
            {
                _draw_5a972314.LineWidth = 1f;
                _draw_5a972314.CullFace = PolygonFace.Front;
                _draw_5a972314.Const(0, tex != null);
                _draw_5a972314.Use();
                _draw_5a972314.Attrib(1, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.StrideInBytes, 0);
                _draw_5a972314.Attrib(2, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.StrideInBytes, 0);
                _draw_5a972314.Attrib(3, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.StrideInBytes, 0);
                // The upper-left 3x3 of the view matrix rotates normals into view space. It drops
                // the translation, which normals must not receive.
                _draw_5a972314.Uniform(4, new Float3x3(new Float3(Context.Camera.Frustum.View[0].XYZ), new Float3(Context.Camera.Frustum.View[1].XYZ), new Float3(Context.Camera.Frustum.View[2].XYZ)));
                _draw_5a972314.Uniform(5, Context.Camera.Frustum.ZNear);
                // The shader gets the near plane and the depth range, not the far plane. For
                // example, near 0.1 and far 1000 pass 0.1 and 999.9, and the shader can map view
                // depth to 0..1 as (z - near) / range.
                _draw_5a972314.Uniform(6, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
                _draw_5a972314.Uniform(7, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.ViewProjection));
                _draw_5a972314.Uniform(8, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.View));
                _draw_5a972314.Uniform(9, OnDraw_WorldInverseTranspose_5a972314_2_49_15);
                _draw_5a972314.Sampler(10, tex);
                _draw_5a972314.Draw(OnDraw_Mesh_5a972375_5_0_11.Batches[0].VertexCount, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.IndexBuffer);
            }
            else if (Context.Pass is Lorsara.CalreTec.DepthPass)
            {
                _draw_5a972333.LineWidth = 1f;
                _draw_5a972333.CullFace = PolygonFace.Front;
                _draw_5a972333.Const(0, tex != null);
                _draw_5a972333.Use();
                _draw_5a972333.Attrib(1, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.StrideInBytes, 0);
                _draw_5a972333.Attrib(2, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.StrideInBytes, 0);
                _draw_5a972333.Uniform(3, Context.Camera.Frustum.ZNear);
                _draw_5a972333.Uniform(4, Context.Camera.Frustum.ZFar - Context.Camera.Frustum.ZNear);
                _draw_5a972333.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.ViewProjection));
                _draw_5a972333.Uniform(6, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.View));
                _draw_5a972333.Sampler(7, tex);
                _draw_5a972333.Draw(OnDraw_Mesh_5a972375_5_0_11.Batches[0].VertexCount, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.IndexBuffer);
            }
            else if (Context.Pass is EmissivePass)
            {
            }
            else if (Context.Pass is Uno.Scenes.DepthPass)
            {
                // Colour writes go off on the draw call shared with the default pass, and back on
                // after the draw, so the default pass below still writes colour.
                _draw_5a9723f9.WriteRed = false;
                _draw_5a9723f9.WriteGreen = false;
                _draw_5a9723f9.WriteBlue = false;
                _draw_5a9723f9.WriteAlpha = false;
                _draw_5a9723f9.LineWidth = 1f;
                _draw_5a9723f9.CullFace = PolygonFace.Front;
                _draw_5a9723f9.Const(0, tex != null);
                _draw_5a9723f9.Use();
                _draw_5a9723f9.Attrib(1, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.StrideInBytes, 0);
                _draw_5a9723f9.Attrib(2, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.StrideInBytes, 0);
                _draw_5a9723f9.Attrib(3, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.StrideInBytes, 0);
                // The camera's world position goes to the shader, for example for view-direction
                // effects on the sky.
                _draw_5a9723f9.Uniform(4, Context.Camera.Transform.AbsolutePosition);
                _draw_5a9723f9.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.ViewProjection));
                _draw_5a9723f9.Uniform(6, OnDraw_ScalingMatrix_5a972375_2_43_10);
                _draw_5a9723f9.Uniform(7, OnDraw_WorldInverseTranspose_5a972314_2_49_15);
                _draw_5a9723f9.Sampler(8, tex);
                _draw_5a9723f9.Draw(OnDraw_Mesh_5a972375_5_0_11.Batches[0].VertexCount, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.IndexBuffer);
                _draw_5a9723f9.WriteRed = true;
                _draw_5a9723f9.WriteGreen = true;
                _draw_5a9723f9.WriteBlue = true;
                _draw_5a9723f9.WriteAlpha = true;
            }
            else if (Context.Pass is DefaultPass)
            {
                _draw_5a9723f9.LineWidth = 1f;
                _draw_5a9723f9.CullFace = PolygonFace.Front;
                _draw_5a9723f9.Const(0, tex != null);
                _draw_5a9723f9.Use();
                _draw_5a9723f9.Attrib(1, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Positions.StrideInBytes, 0);
                _draw_5a9723f9.Attrib(2, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].TexCoord0s.StrideInBytes, 0);
                _draw_5a9723f9.Attrib(3, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.VertexBuffer, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Normals.StrideInBytes, 0);
                _draw_5a9723f9.Uniform(4, Context.Camera.Transform.AbsolutePosition);
                _draw_5a9723f9.Uniform(5, Matrix.Mul(OnDraw_ScalingMatrix_5a972375_2_43_10, Context.Camera.Frustum.ViewProjection));
                _draw_5a9723f9.Uniform(6, OnDraw_ScalingMatrix_5a972375_2_43_10);
                _draw_5a9723f9.Uniform(7, OnDraw_WorldInverseTranspose_5a972314_2_49_15);
                _draw_5a9723f9.Sampler(8, tex);
                _draw_5a9723f9.Draw(OnDraw_Mesh_5a972375_5_0_11.Batches[0].VertexCount, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.DataType, OnDraw_Mesh_5a972375_5_0_11.Batches[0].Indices.IndexBuffer);
            }
        }

        float OnDraw_PixelColor_5a972375_13_5_9;
        Float4x4 OnDraw_ScalingMatrix_5a972375_2_43_10;
        Mesh OnDraw_Mesh_5a972375_5_0_11;
        Float4x4 OnDraw_WorldInverseTranspose_5a972314_2_49_15;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_5a972375;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_5a972314;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_5a972333;
        /// <summary>
        /// This draw call is created but no pass branch uses it.
        /// </summary>
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_5a9723da;
        Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_5a9723f9;
        void init_DrawCalls()
        {
            // Scales the 0.5 half-size cube to a half-size of 1000 units, which must fit within
            // the camera's far plane or the sky gets clipped.
            var ScalingMatrix = Matrix.Scaling(new Float3(2000.0f, 2000.0f, 2000.0f));
            // Two values are packed into one float. The second is Saturate(Length(1,1,1)) =
            // Saturate(1.732) = 1, and the first is Sqrt(0.18333334), about 0.428.
            OnDraw_PixelColor_5a972375_13_5_9 = BufferPacker.PackTwoFloats(Math.Sqrt(0.18333334f), Math.Saturate(Vector.Length(new Float3(1f, 1f, 1f))));
            OnDraw_ScalingMatrix_5a972375_2_43_10 = ScalingMatrix;
            // The cube is centred at the origin with half-size 0.5, so it spans -0.5..0.5 before
            // scaling. It is built once and shared by every pass.
            OnDraw_Mesh_5a972375_5_0_11 = new Mesh(new ModelDrawable(MeshGenerator.CreateCube(new Float3(0f), 0.5f), null));
            // For a uniform scale of 2000, the inverse transpose is a uniform scale of 1/2000. It
            // is used to transform normals and stays correct if the scale becomes non-uniform.
            OnDraw_WorldInverseTranspose_5a972314_2_49_15 = Matrix.Transpose(Matrix.Invert(ScalingMatrix));
            _draw_5a972375 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall(((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(66)));
            _draw_5a972314 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall(((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(67)));
            _draw_5a972333 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall(((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(15)));
            _draw_5a9723da = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall(((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(58)));
            // Each program index from the bundle must match the attribute, uniform and sampler
            // slot numbers used in the matching branch of OnDraw.
            _draw_5a9723f9 = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall(((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(68)));
        }


        public skybox()
        {
            var OnDraw = this;
            // The texture is fetched before init_DrawCalls runs. The draw calls only read tex at
            // draw time, so this order is not required by them.
            tex = ((Texture2D)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(4));
            OnDraw.init_DrawCalls();
        }
    }
}
