// Stand-in for the engine's OpenGL shader backend: programs and draw calls without a GPU. A
// program reads each name's declared GLSL type from its two sources; a draw call checks every
// constant, attribute, uniform and sampler it is given against that type and counts its draws.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Uno.Graphics;

namespace Uno.Runtime.Implementation.ShaderBackends.OpenGL
{
	public class GLProgram
	{
		static readonly Regex _declaration = new Regex(@"\b(uniform|attribute)\s+(\w+)\s+([^;]+);");

		public string[] Names { get; private set; }

		/// <summary>
		/// Per name: "const bool" for the leading constants (compile-time switches the sources use
		/// but never declare), else the qualifier and GLSL type, e.g. "attribute vec3",
		/// "uniform mat4[16]"; null when a name is declared in neither source.
		/// </summary>
		public string[] Types { get; private set; }

		public int Slot { get; set; } = -1;

		public int Draws;

		/// <summary>
		/// Per name: the last value a draw call gave it.
		/// </summary>
		public object[] Values { get; private set; }

		/// <summary>
		/// A copy of the draw call's state (blending, colour writes, ...) at its last draw.
		/// </summary>
		public GLDrawCall LastDraw { get; internal set; }

		public static GLProgram Create(string vertexSource, string fragmentSource, int constCount, int attribCount, string[] names)
		{
			var declared = new Dictionary<string, string>();
			foreach (var source in new[] { vertexSource, fragmentSource })
			{
				foreach (Match m in _declaration.Matches(source))
				{
					foreach (var part in m.Groups[3].Value.Split(','))
					{
						var name = part.Trim();
						var array = "";
						var bracket = name.IndexOf('[');
						if (bracket >= 0)
						{
							array = name.Substring(bracket);
							name = name.Substring(0, bracket);
						}
						declared[name] = m.Groups[1].Value + " " + m.Groups[2].Value + array;
					}
				}
			}

			var program = new GLProgram();
			program.Names = names;
			program.Types = new string[names.Length];
			program.Values = new object[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				string type;
				if (i < constCount)
					program.Types[i] = "const bool";
				else if (declared.TryGetValue(names[i], out type))
					program.Types[i] = type;
			}
			return program;
		}

		internal void Check(int index, string expected, object value)
		{
			if (index < 0 || index >= Names.Length)
				throw new Exception("GL program " + Slot + ": index " + index + " is outside its " + Names.Length + " names (expected " + expected + ")");
			if (Types[index] != expected)
				throw new Exception("GL program " + Slot + ": '" + Names[index] + "' is " + (Types[index] ?? "not declared") + ", not " + expected);
			Values[index] = value;
		}
	}

	public class GLDrawCall
	{
		public GLProgram Program { get; private set; }

		public float LineWidth { get; set; } = 1f;
		public PolygonFace CullFace { get; set; } = PolygonFace.None;
		public bool BlendEnabled { get; set; }
		public BlendOperand BlendSrcRgb { get; set; } = BlendOperand.One;
		public BlendOperand BlendSrcAlpha { get; set; } = BlendOperand.One;
		public BlendOperand BlendDstRgb { get; set; } = BlendOperand.Zero;
		public BlendOperand BlendDstAlpha { get; set; } = BlendOperand.Zero;
		public bool WriteRed { get; set; } = true;
		public bool WriteGreen { get; set; } = true;
		public bool WriteBlue { get; set; } = true;
		public bool WriteAlpha { get; set; } = true;
		public bool WriteDepth { get; set; } = true;
		public bool DepthTestEnabled { get; set; } = true;

		public GLDrawCall(GLProgram program)
		{
			Program = program;
		}

		public void Use()
		{
		}

		public void Const(int index, bool value)
		{
			Program.Check(index, "const bool", value);
		}

		public void Attrib(int index, VertexAttributeType type, VertexBuffer buffer, int stride, int offset)
		{
			Program.Check(index, type == VertexAttributeType.Float ? "attribute float" : "attribute vec" + (int)(type + 1), buffer);
		}

		public void Uniform(int index, float value) { Program.Check(index, "uniform float", value); }
		public void Uniform(int index, Float2 value) { Program.Check(index, "uniform vec2", value); }
		public void Uniform(int index, Float3 value) { Program.Check(index, "uniform vec3", value); }
		public void Uniform(int index, Float4 value) { Program.Check(index, "uniform vec4", value); }
		public void Uniform(int index, Float3x3 value) { Program.Check(index, "uniform mat3", value); }
		public void Uniform(int index, Float4x4 value) { Program.Check(index, "uniform mat4", value); }

		// A null texture is allowed: callers pass an unloaded texture and switch its use off
		// through a constant.
		public void Sampler(int index, Texture2D texture) { Program.Check(index, "uniform sampler2D", texture); }
		public void Sampler(int index, Texture2D texture, SamplerState state) { Program.Check(index, "uniform sampler2D", texture); }
		public void Sampler(int index, TextureCube texture) { Program.Check(index, "uniform samplerCube", texture); }
		public void Sampler(int index, TextureCube texture, SamplerState state) { Program.Check(index, "uniform samplerCube", texture); }

		public void Draw(int count, IndexType type, IndexBuffer indices)
		{
			Program.Draws++;
			Program.LastDraw = (GLDrawCall)MemberwiseClone();
		}
	}
}
