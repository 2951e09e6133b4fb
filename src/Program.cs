/*
 * Rewrites one setting in a config file beside this executable. It loads the XML and finds the
 * first appSettings "add" entry with the matching key. It replaces that entry's value with a fixed
 * comma-separated list and saves the file in place. Missing nodes and exceptions are reported on
 * the console, not thrown.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace UpdateConfigProcesoGO
{
    class Program
    {
        static void Main()
        {
            // The path uses the base directory rather than the working directory, so the target
            // file must sit next to this program.
            string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Alpha.ProcesoGO.exe.config");
            try
            {
                var configDoc = XDocument.Load(configPath);
                var root = configDoc.Root;
                var appSettings = root.Element("appSettings");
                if (appSettings != null)
                {
                    XElement extensionesElement = null;
                    // Only the first matching entry is changed; later entries with the same key
                    // are left alone.
                    foreach (var addElem in appSettings.Elements("add"))
                    {
                        // Casting a missing attribute to string gives null, so entries without a
                        // key are skipped without error.
                        if ((string)addElem.Attribute("key") == "Extensiones_a_transferir")
                        {
                            extensionesElement = addElem;
                            break;
                        }
                    }
                    if (extensionesElement != null)
                    {
                        extensionesElement.SetAttributeValue("value", "RET, SIMUP, USUARIO, INFO ,CARATULADESIRA,PANTALLAMOA,CARATULADELDESPACHO,FACTURASDEHONORARIOS,FACTURASFONDOFIJO,CERTIFICADODEIMPORTACION,FACTURA,CONOCIMIENTODEEMBARQUE");
                        configDoc.Save(configPath);
                        Console.WriteLine("Archivo config actualizado correctamente.");
                    }
                    else
                    {
                        Console.WriteLine("No se encontró la clave 'Extensiones_a_transferir'.");
                    }
                }
                else
                {
                    Console.WriteLine("No se encontró el nodo appSettings.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error al modificar el archivo: " + ex.Message);
            }
        }
    }
}
