using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
public class J5Probe
{
    [Fact]
    public void Probe()
    {
        GameHost.Start();
        var asm = typeof(NET).Assembly;
        var types = asm.GetTypes().Where(t => t.Namespace == "Message.Server.Game.Protocol.ZC" && t.Name.StartsWith("PKS_") && !t.IsNested).OrderBy(t => t.Name).ToList();
        var log = new System.Text.StringBuilder();
        foreach (var t in types)
        {
            object msg;
            try { msg = Activator.CreateInstance(t); } catch { continue; }
            var ms = new MemoryStream();
            try { ProtoBuf.Serializer.NonGeneric.Serialize(ms, msg); } catch (Exception e) { log.AppendLine("SER " + t.Name + " " + e.GetType().Name); continue; }
            ms.Position = 0;
            var idType = asm.GetType("Engine.Foundation.Id`1").MakeGenericType(t);
            uint id = Convert.ToUInt32(idType.GetField("Value", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) ?? idType.GetProperty("Value").GetValue(null));
            try { NET.ParseServerMsg(id, ms); }
            catch (Exception e)
            {
                var st = new System.Diagnostics.StackTrace(e, true);
                var f = st.GetFrames().FirstOrDefault(x => x.GetFileName() != null);
                log.AppendLine("EXC " + t.Name + " " + e.GetType().Name + " " + e.Message.Replace("\n", " ").Substring(0, Math.Min(80, e.Message.Length)) + " @ " + (f == null ? "?" : Path.GetFileName(f.GetFileName()) + ":" + f.GetFileLineNumber()));
            }
        }
        File.WriteAllText("/tmp/J5_sweep.txt", log.ToString());
    }
}
