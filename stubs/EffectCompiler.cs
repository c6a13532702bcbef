// Stand-in for MonoGame's effect compiler (mgfxc), which needs Windows' DirectX shader compiler.
// On DesktopGL a compiled effect is GLSL source in MonoGame's MGFX container, so this MSBuild task
// packs a vertex and a pixel shader written in GLSL (NAME.vert.glsl, NAME.frag.glsl), with the
// effect's parameter and vertex-attribute tables, into NAME.xnb as MonoGame 3.8.3 DesktopGL loads
// it with ContentManager.Load<Effect>. One technique, one pass, no samplers, no render states.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

public class EffectCompiler : Task
{
    /// <summary>
    /// Item spec: the shader path without extension. Metadata Parameters: "Name:Matrix" or
    /// "Name:Float", separated by ';', in constant-buffer order. Metadata Attributes:
    /// "glslName=Usage0", separated by ';' (Usage is a VertexElementUsage name).
    /// </summary>
    [Required]
    public ITaskItem[] Effects { get; set; }

    [Required]
    public string OutputDirectory { get; set; }

    public override bool Execute()
    {
        Directory.CreateDirectory(OutputDirectory);
        foreach (ITaskItem effect in Effects)
        {
            string name = Path.GetFileName(effect.ItemSpec);
            byte[] mgfx = WriteMgfx(effect);
            using (var writer = new BinaryWriter(File.Create(Path.Combine(OutputDirectory, name + ".xnb"))))
            {
                string reader = "Microsoft.Xna.Framework.Content.EffectReader";
                writer.Write(Encoding.ASCII.GetBytes("XNBd"));
                writer.Write((byte)5);
                writer.Write((byte)0);
                // Header 10 bytes, one reader (1 + name + 4), three 7-bit counts, the block's length.
                // The counts are below 128, so each 7-bit int is a single byte.
                int readerLength = Encoding.UTF8.GetByteCount(reader);
                writer.Write(10 + 1 + 1 + readerLength + 4 + 1 + 1 + 4 + mgfx.Length);
                writer.Write((byte)1);
                writer.Write(reader);
                writer.Write(0);
                writer.Write((byte)0);
                writer.Write((byte)1);
                writer.Write(mgfx.Length);
                writer.Write(mgfx);
            }
            Log.LogMessage(MessageImportance.Normal, "Effect {0} -> {1}", name, OutputDirectory);
        }
        return true;
    }

    private static byte[] WriteMgfx(ITaskItem effect)
    {
        string path = effect.GetMetadata("FullPath");
        string vertexSource = File.ReadAllText(path + ".vert.glsl");
        string pixelSource = File.ReadAllText(path + ".frag.glsl");
        string[] parameters = effect.GetMetadata("Parameters").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        string[] attributes = effect.GetMetadata("Attributes").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(Encoding.ASCII.GetBytes("MGFX"));
        writer.Write((byte)10);
        writer.Write((byte)0);
        writer.Write(EffectKey(vertexSource + pixelSource));

        // One constant buffer for the vertex shader; a Matrix takes 64 bytes, a float one vec4.
        writer.Write(1);
        writer.Write("vs_uniforms_vec4");
        int size = 0;
        foreach (string parameter in parameters)
            size += IsMatrix(parameter) ? 64 : 16;
        writer.Write((short)size);
        writer.Write(parameters.Length);
        int offset = 0;
        for (int i = 0; i < parameters.Length; i++)
        {
            writer.Write(i);
            writer.Write((ushort)offset);
            offset += IsMatrix(parameters[i]) ? 64 : 16;
        }

        // Shader 0 is the vertex shader, which uses constant buffer 0; shader 1 the pixel shader.
        writer.Write(2);
        WriteShader(writer, true, vertexSource, attributes);
        WriteShader(writer, false, pixelSource, new string[0]);

        writer.Write(parameters.Length);
        foreach (string parameter in parameters)
        {
            bool matrix = IsMatrix(parameter);
            writer.Write((byte)(matrix ? 2 : 0));
            writer.Write((byte)3);
            writer.Write(parameter.Split(':')[0]);
            writer.Write("");
            writer.Write(0);
            byte rowsAndColumns = (byte)(matrix ? 4 : 1);
            writer.Write(rowsAndColumns);
            writer.Write(rowsAndColumns);
            writer.Write(0);
            writer.Write(0);
            for (int i = 0; i < rowsAndColumns * rowsAndColumns; i++)
                writer.Write(0f);
        }

        writer.Write(1);
        writer.Write("Technique1");
        writer.Write(0);
        writer.Write(1);
        writer.Write("Pass1");
        writer.Write(0);
        writer.Write(0);
        writer.Write(1);
        writer.Write(false);
        writer.Write(false);
        writer.Write(false);

        writer.Write(Encoding.ASCII.GetBytes("MGFX"));
        writer.Flush();
        return stream.ToArray();
    }

    private static void WriteShader(BinaryWriter writer, bool isVertexShader, string source, string[] attributes)
    {
        byte[] code = Encoding.UTF8.GetBytes(source);
        writer.Write(isVertexShader);
        writer.Write(code.Length);
        writer.Write(code);
        writer.Write((byte)0);
        if (isVertexShader)
        {
            writer.Write((byte)1);
            writer.Write((byte)0);
        }
        else
            writer.Write((byte)0);

        writer.Write((byte)attributes.Length);
        foreach (string attribute in attributes)
        {
            string[] nameAndUsage = attribute.Split('=');
            Match usage = Regex.Match(nameAndUsage[1], @"^(Position|Color|TextureCoordinate)(\d+)$");
            if (!usage.Success)
                throw new ArgumentException("Unknown vertex element usage: " + nameAndUsage[1]);
            writer.Write(nameAndUsage[0]);
            writer.Write((byte)Array.IndexOf(new[] { "Position", "Color", "TextureCoordinate" }, usage.Groups[1].Value));
            writer.Write(byte.Parse(usage.Groups[2].Value));
            writer.Write((short)0);
        }
    }

    private static bool IsMatrix(string parameter)
    {
        return parameter.EndsWith(":Matrix");
    }

    /// <summary>
    /// MonoGame caches effects by this key, so it comes from the shaders' source (FNV-1a).
    /// </summary>
    private static int EffectKey(string source)
    {
        uint hash = 2166136261;
        foreach (char c in source)
            hash = (hash ^ c) * 16777619;
        return (int)hash;
    }
}
