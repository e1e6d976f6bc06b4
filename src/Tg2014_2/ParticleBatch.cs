/*
 * Packs particles as textured quads into one or more Batches kept under 16-bit vertex limits, then
 * draws them with one GL draw call that also takes light parameters. pushParticle builds a unit
 * quad and gives all four corners the same per-particle data, centre with randomized size and
 * colour with a random value, then pushVertices appends it to the last batch, starting a new one
 * when the quad would overflow. Draw sets blend and colour-write state for the current pass and
 * calls drawBatch on each batch. The Random is seeded with a constant, so its values repeat from
 * run to run.
 */
using Uno;
using Uno.UX;
using Uno.Collections;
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
using Uno.Scenes.Pipelines;

namespace Tg2014_2
{
    /// <summary>
    /// Light parameters handed to ParticleBatch.Draw, which reads position, colour, ac, al and
    /// aexp; the constructor overwrites every field initializer.
    /// </summary>
    public class LightData
    {

      public Float3 lightPos = new Float3(1f);
      public float  lightRange;
      public float  intensity;
      public Float3 lightColor = new Float3(1f);
      public float  ac = 1f;
      public float  al = 1f;
      public float  aexp = 1f;

      public LightData(Float3 lightPos, Float3 lightColor, float lightRange, float intensity, float ac, float al, float aexp)
      {
         this.lightPos   = lightPos;
         this.lightRange = lightRange;
         this.intensity  = intensity;
         this.lightColor = lightColor;
         this.ac = ac;
         this.al = al;
         this.aexp = aexp;
         
      }

    }

    public class ParticleBatch
    {

        public List<Batch> batches = new List<Batch>();

        /// <summary>
        /// 0xFFFF is 65535, so with integer division maxParticlesPerBatch is 16383 - 1 = 16382 and
        /// maxIndices is 16383 * 6 = 98298.
        /// </summary>
        static int maxVertices = 0xFFFF;
        public static int maxParticlesPerBatch = (maxVertices/4)-1;
        static int maxIndices = (maxVertices/4) * 6;

        /// <summary>
        /// Vertex and index counts in the last batch only; both reset to zero when a new batch is
        /// added.
        /// </summary>
        int numVertsCur = 0, numIndicesCur = 0;

        /// <summary>
        /// Running totals across every batch, never reset.
        /// </summary>
        int vertsPushed = 0, trianglesPushed = 0;
        /// <summary>
        /// pushed[k] counts the vertices written into batch k.
        /// </summary>
        public int[] pushed = new int[100];

        public Texture2D tex = (Texture2D)BundleRegistry.Get(3);
        Random rand;
        public float particleStartSize = 0.2f;

        GLDrawCall particleDraw;

        public ParticleBatch()
        {
            batches.Add(new Batch(maxVertices, maxIndices, false));
            rand = new Random(1337);
            particleDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(65));
        }

        public void pushParticle(Float3 pos, Float3 color)
        {
            // Corners of a unit square in the XY plane.
            Float3[] verts = new Float3[]{
                new Float3(0,0,0),
                new Float3(1,0,0),
                new Float3(1,1,0),
                new Float3(0,1,0),
            };

            // V runs opposite to Y, so corner (0,0) samples (0,1).
            Float2[] texCoords = new Float2[]{
                new Float2(0, 1),
                new Float2(1, 1),
                new Float2(1, 0),
                new Float2(0, 0),
            };

            Float3[] normals = new Float3[]{
                Vector.Normalize(verts[0]),
                Vector.Normalize(verts[1]),
                Vector.Normalize(verts[2]),
                Vector.Normalize(verts[3]),
            };

            // Triangles 0-1-2 and 0-2-3 together cover the quad.
            int[] indices = new int[] {
                0,1,2,
                0,2,3,
            };

            // XYZ is the particle centre, W its size: particleStartSize plus rand.NextFloat() /
            // 10, e.g. 0.2 + 0.5 / 10 = 0.25.
            Float4 attrib = new Float4(pos, particleStartSize + (rand.NextFloat() / 10.0f));
            Float4 attrib1 = new Float4(color, rand.NextFloat());
            // All four corners carry the same two attributes, so any vertex of the quad yields the
            // particle's data.
            pushVertices(verts, texCoords, indices, new Float4[] { attrib, attrib, attrib, attrib }, new Float4[] { attrib1, attrib1, attrib1, attrib1 }, normals);
        }

        void pushVertices(Float3[] verts, Float2[] texCoords, int[] indices, Float4[] attrib, Float4[] attrib1, Float3[] normals)
        {

            // Quads fill both limits together: after 16383 quads a batch holds 65532 vertices and
            // 98298 indices, and the next quad needs 65536 vertices, so a fresh batch starts.
            if ((verts.Length + numVertsCur > maxVertices) || (indices.Length + numIndicesCur > maxIndices))
            {
                batches.Add(new Batch(maxVertices, maxIndices, false));
                numIndicesCur = 0;
                numVertsCur = 0;
            }

            for (int i = 0; i < verts.Length; i++)
            {
                // Writes always go to the last batch in the list.
                batches[batches.Count - 1].Positions.Write(verts[i]);
                batches[batches.Count - 1].Normals.Write(normals[i]);
                batches[batches.Count - 1].Attrib0Buffer.Write(attrib[i]);
                batches[batches.Count - 1].Attrib1Buffer.Write(attrib1[i]);
            }

            for (int i = 0; i < texCoords.Length; i++)
                batches[batches.Count - 1].TexCoord0s.Write(texCoords[i]);
            for (int i = 0; i < indices.Length; i++)
                batches[batches.Count - 1].Indices.Write((ushort)(indices[i] + numVertsCur));

            vertsPushed += verts.Length;
            trianglesPushed += indices.Length / 3;
            numIndicesCur += indices.Length;
            numVertsCur += verts.Length;

            pushed[batches.Count-1] += verts.Length;
        }

        /// <summary>
        /// A null LightData draws nothing; otherwise each batch is drawn under the state chosen for
        /// the current pass.
        /// </summary>
        public void Draw(float scale, float dotScale, LightData data)
        {
          if(data == null) return;

          var lightPos = data.lightPos;
          var lc       = data.lightColor;
          var ac   = data.ac;
          var aexp = data.aexp;
          var al   = data.al ;
          for(int i = 0; i < batches.Count; i++)
          {
             // particleDraw is shared across passes, so this branch draws with whatever
             // BlendEnabled value was last set.
             if (Context.Pass is DiffuseShininessPass)
             {
                 drawBatch(batches[i], scale, dotScale, lightPos, ac, al, aexp, lc);
             }
             else if (Context.Pass is NormalDepthPass)
             {
                 particleDraw.BlendEnabled = true;
                 drawBatch(batches[i], scale, dotScale, lightPos, ac, al, aexp, lc);
             }
             else if (Context.Pass is Lorsara.CalreTec.DepthPass)
             {
                 particleDraw.BlendEnabled = true;
                 drawBatch(batches[i], scale, dotScale, lightPos, ac, al, aexp, lc);
             }
             else if (Context.Pass is EmissivePass)
                 continue;
             else if (Context.Pass is Uno.Scenes.DepthPass)
             {
                 particleDraw.BlendEnabled = true;
                 // Colour writes go off for the depth-only pass and are restored after the draw,
                 // so later passes reusing particleDraw write colour.
                 particleDraw.WriteRed = false;
                 particleDraw.WriteGreen = false;
                 particleDraw.WriteBlue = false;
                 particleDraw.WriteAlpha = false;
                 drawBatch(batches[i], scale, dotScale, lightPos, ac, al, aexp, lc);
                 particleDraw.WriteRed = true;
                 particleDraw.WriteGreen = true;
                 particleDraw.WriteBlue = true;
                 particleDraw.WriteAlpha = true;
             }
             else if (Context.Pass is DefaultPass)
             {
                 particleDraw.BlendEnabled = true;
                 drawBatch(batches[i], scale, dotScale, lightPos, ac, al, aexp, lc);
             }
          }
        }

        /// <summary>
        /// Attribute 0 is the per-particle centre and size, 1 the quad corner, 2 the colour and
        /// random value; view and projection go in as separate matrices.
        /// </summary>
        void drawBatch(Batch batch, float scale, float dotScale, Float3 lightPos, float ac, float al, float aexp, Float3 lc)
        {
            var frustum = Context.Camera.Frustum;
            // Destination RGB and alpha are both scaled by one minus source colour.
            particleDraw.BlendDstRgb = BlendOperand.OneMinusSrcColor;
            particleDraw.BlendDstAlpha = BlendOperand.OneMinusSrcColor;
            particleDraw.LineWidth = 1f;
            particleDraw.Use();
            particleDraw.Attrib(0, batch.Attrib0Buffer.DataType, batch.Attrib0Buffer.VertexBuffer, batch.Attrib0Buffer.StrideInBytes, 0);
            particleDraw.Attrib(1, batch.Positions.DataType, batch.Positions.VertexBuffer, batch.Positions.StrideInBytes, 0);
            particleDraw.Attrib(2, batch.Attrib1Buffer.DataType, batch.Attrib1Buffer.VertexBuffer, batch.Attrib1Buffer.StrideInBytes, 0);
            particleDraw.Uniform(3, scale);
            particleDraw.Uniform(4, frustum.View);
            particleDraw.Uniform(5, dotScale);
            particleDraw.Uniform(6, frustum.Projection);
            particleDraw.Uniform(7, lightPos);
            particleDraw.Uniform(8, ac);
            particleDraw.Uniform(9, al);
            particleDraw.Uniform(10, aexp);
            particleDraw.Uniform(11, lc);
            particleDraw.Draw(batch.VertexCount, batch.Indices.DataType, batch.Indices.IndexBuffer);
        }

    }
}
