/*
 * Tests the config-updating program end to end: each case writes an XML config beside the test
 * binaries, runs the program's entry point in-process, and checks both its console message and the
 * file left behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace UpdateConfigProcesoGO.Tests
{
    public class ProgramTests
    {
        // The tool looks for the config in its own folder, which in a test run is this one.
        static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "Alpha.ProcesoGO.exe.config");

        static string Run(string config)
        {
            // Deleting first keeps one test's file from leaking into the next, and a null config
            // leaves no file at all.
            File.Delete(ConfigPath);
            if (config != null)
            {
                File.WriteAllText(ConfigPath, config);
            }
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                // Passes no arguments, so this relies on the entry point taking none.
                Assembly.Load("UpdateConfigProcesoGO").EntryPoint.Invoke(null, null);
            }
            finally
            {
                // Restoring in finally keeps later output from being captured even if the program
                // throws.
                Console.SetOut(previous);
            }
            // TrimEnd drops the trailing newline so messages compare exactly.
            return output.ToString().TrimEnd();
        }

        [Fact]
        public void SetsOnlyTheFirstExtensionesToTheCodesList()
        {
            var output = Run("<configuration><appSettings><add key=\"Otra\" value=\"x\" />"
                + "<add key=\"Extensiones_a_transferir\" value=\"RET\" /><add key=\"Extensiones_a_transferir\" value=\"old\" />"
                + "</appSettings></configuration>");

            Assert.Equal("Archivo config actualizado correctamente.", output);
            // Reading the values in document order shows that only the first matching key changed,
            // while the duplicate and unrelated keys stay as written.
            var values = XDocument.Load(ConfigPath).Root.Element("appSettings").Elements("add").Select(a => (string)a.Attribute("value"));
            Assert.Equal(new[] { "x", "RET, SIMUP, USUARIO, INFO ,CARATULADESIRA,PANTALLAMOA,CARATULADELDESPACHO,FACTURASDEHONORARIOS,FACTURASFONDOFIJO,CERTIFICADODEIMPORTACION,FACTURA,CONOCIMIENTODEEMBARQUE", "old" }, values);
        }

        [Theory]
        [InlineData("<configuration><appSettings><add key=\"Otra\" value=\"x\" /></appSettings></configuration>", "No se encontró la clave 'Extensiones_a_transferir'.")]
        [InlineData("<configuration><connectionStrings /></configuration>", "No se encontró el nodo appSettings.")]
        [InlineData(null, "Error al modificar el archivo: ")]
        public void SaysWhatItCouldNotFindOrChange(string config, string expected)
        {
            var output = Run(config);

            if (config == null)
            {
                // Only the prefix is checked, since the exception text follows it.
                Assert.StartsWith(expected, output);
            }
            else
            {
                Assert.Equal(expected, output);
                // When a node is missing, the file must stay exactly as written.
                Assert.Equal(config, File.ReadAllText(ConfigPath));
            }
        }
    }
}
