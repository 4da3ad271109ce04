/*
 * End-to-end tests that drive the real FrmActualitzador. Each test writes the settings JSON beside
 * the test host, then runs the form in its own message loop. A timer closes every other window the
 * form opens and records their titles in finestres. Results are checked on the temp folder's
 * files, the form's errors field, the last progress text and the esgotat timeout flag. xUnit
 * builds a new instance for each test, so the fields start fresh, and Dispose removes the JSON and
 * the temp folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JSON;
using Xunit;

namespace DalroTro.Act.Tests
{
    // El formulari llegeix actualitzar.json de Application.StartupPath: les proves s'hi escriuen
    // una darrere l'altra, per això són totes en aquesta classe.
    public class Proves : IDisposable
    {
        /// <summary>
        /// A random subfolder of the temp directory for each instance; Dispose deletes it with
        /// everything in it.
        /// </summary>
        private readonly string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly string json = Path.Combine(Application.StartupPath, "actualitzar.json");
        private readonly List<string> finestres = new List<string>();
        /// <summary>
        /// Set when a run passes 30 seconds and the timer closes the form itself, so tests assert
        /// false to prove the form closed on its own.
        /// </summary>
        private bool esgotat;
        /// <summary>
        /// Text of lblProgress captured as the form closes, for example "2/2".
        /// </summary>
        private string progres;

        public void Dispose()
        {
            File.Delete(json);
            Directory.Delete(carpeta, true);
        }

        /// <summary>
        /// Writes the file only when text is given, so calling it with just a name gives a result
        /// path without creating or touching the file.
        /// </summary>
        private string Arxiu(string nom, string text = null)
        {
            string cami = Path.Combine(carpeta, nom);
            if (text != null)
            {
                File.WriteAllText(cami, text);
            }
            return cami;
        }

        /// <summary>
        /// Arguments alternate origin and destination: Act(a, b, c, d) gives the copies a→b and
        /// c→d.
        /// </summary>
        private Actualitzador Act(params string[] origensDestins)
        {
            var arxius = new List<Arxius>();
            for (int i = 0; i < origensDestins.Length; i += 2)
            {
                arxius.Add(new Arxius { Origen = origensDestins[i], Desti = origensDestins[i + 1] });
            }
            return new Actualitzador { Programa = "Prova", Icona = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAMAAAAoLQ9TAAAAA1BMVEX/pQDKkkGbAAAADUlEQVQY02NgGAXIAAABEAAB7JfjegAAAABJRU5ErkJggg==", Arxius = arxius };
        }

        // Obre el formulari com el programa i tanca els missatges que mostra, anotant-ne el títol
        private FrmActualitzador Executar(Actualitzador act, Action<FrmActualitzador> cadaTic = null)
        {
            // Null skips writing, so a test can prepare a missing or hand-broken JSON itself.
            if (act != null)
            {
                File.WriteAllText(json, JSONSerializer<Actualitzador>.Serialize(act));
            }
            var frm = new FrmActualitzador();
            frm.FormClosing += (s, e) => progres = frm.Controls["lblProgress"].Text;
            // Stops a window from being recorded and closed twice while it may still be listed in
            // OpenForms on later ticks.
            var tancades = new HashSet<Form>();
            DateTime inici = DateTime.Now;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot before any window is touched.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != frm && tancades.Add(f)).ToList())
                {
                    finestres.Add(f.Text);
                    f.BeginInvoke((MethodInvoker)delegate () { f.Close(); });
                }
                // With 100 ms ticks the 30-second cap is about 300 ticks; cadaTic is skipped on
                // the tick that closes the form.
                esgotat = DateTime.Now - inici > TimeSpan.FromSeconds(30);
                if (esgotat)
                    frm.Close();
                else
                {
                    cadaTic?.Invoke(frm);
                }
            };
            timer.Start();
            // Blocks until frm closes; the timer's ticks run inside this loop.
            Application.Run(frm);
            timer.Dispose();
            return frm;
        }

        private static void Escapar(Form frm)
        {
            // Builds a WM_KEYDOWN for Escape and passes it through PreProcessMessage, as if the
            // key were pressed on the form.
            Message msg = Message.Create(frm.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            frm.PreProcessMessage(ref msg);
        }

        private string Programa(string marca)
        {
            // The script creates the marker file when run, and chmod makes it executable so the
            // form can start it.
            string prog = Arxiu("programa.sh", "#!/bin/sh\necho obert > " + marca + "\n");
            Process.Start("chmod", "+x " + prog).WaitForExit();
            return prog;
        }

        [Fact]
        public void CopiaTotsElsArxiusITancaSenseObrir()
        {
            string desti = Arxiu("b.txt", "vell");
            // Covers copying over an existing file, copying into a missing one and non-ASCII
            // names; no message box may appear.
            FrmActualitzador frm = Executar(Act(Arxiu("a.txt", "nou"), desti, Arxiu("c.txt", "c"), Arxiu("d.txt"), Arxiu("còpia.txt", "ç"), Arxiu("dèsti.txt")));

            Assert.False(esgotat);
            Assert.Equal("nou", File.ReadAllText(desti));
            Assert.Equal("c", File.ReadAllText(Arxiu("d.txt")));
            Assert.Equal("ç", File.ReadAllText(Arxiu("dèsti.txt")));
            Assert.Null(frm.errors);
            Assert.Empty(finestres);
        }

        [Fact]
        public void NoEsCopiaASiMateix()
        {
            // The name differs from the updater's only by letter case, and the test expects this
            // pair to be skipped.
            string origen = Arxiu("ActualitZador.exe", "nou");
            string desti = Arxiu("desti.exe", "vell");
            Executar(Act(origen, desti, Arxiu("a.txt", "a"), Arxiu("b.txt")));

            Assert.Equal("vell", File.ReadAllText(desti));
            Assert.Equal("a", File.ReadAllText(Arxiu("b.txt")));
            Assert.Equal("2/2", progres);
        }

        [Fact]
        public void LlistaElsArxiusQueNoEsPodenCopiar()
        {
            string marca = Arxiu("obert");
            // no.txt and no2.txt are never created, so their copies fail, while a.txt to b.txt
            // still succeeds.
            Actualitzador act = Act(Arxiu("no.txt"), Arxiu("no2.txt"), Arxiu("a.txt", "a"), Arxiu("b.txt"));
            act.Obrir = Programa(marca);
            // The form is closed only after a message box has been seen, because it would
            // otherwise wait until the timeout.
            FrmActualitzador frm = Executar(act, f => { if (finestres.Count > 0) f.Close(); });

            Assert.Equal(string.Format("Error al copiar els arxius\r\n\r\n{0}\r\n{1}\r\n", Arxiu("no.txt"), Arxiu("no2.txt")), frm.errors);
            Assert.Equal("a", File.ReadAllText(Arxiu("b.txt")));
            Assert.Equal(new[] { "Error al copiar els següents arxius" }, finestres);
            Assert.False(File.Exists(marca));
        }

        [Fact]
        public void ObreElProgramaITanca()
        {
            string marca = Arxiu("obert");
            Actualitzador act = Act(Arxiu("a.txt", "a"), Arxiu("b.txt"));
            act.Obrir = Programa(marca);
            Executar(act);

            Assert.False(esgotat);
            // Polls for up to 50 × 100 ms, about 5 seconds, because the started script may finish
            // after the form has closed.
            for (int i = 0; i < 50 && !File.Exists(marca); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(File.Exists(marca));
            Assert.Empty(finestres);
        }

        [Fact]
        public void ComparaLesVersions()
        {
            string treball = Environment.CurrentDirectory;
            // blockupdate is read from the working directory, so the directory points at the temp
            // folder and is restored in finally.
            Environment.CurrentDirectory = carpeta;
            try
            {
                Actualitzador act = Act(Arxiu("a.txt", "a"), Arxiu("b.txt"));
                act.Obrir = Programa(Arxiu("obert"));
                // With ProgramaOrigen equal to Obrir no block file is expected; with the test
                // assembly as origin, one box titled DalroTro appears and the file holds a time a
                // day ahead.
                act.ProgramaOrigen = act.Obrir;
                Executar(act);
                Assert.False(File.Exists("blockupdate"));

                act.ProgramaOrigen = typeof(FrmActualitzador).Assembly.Location;
                Executar(act);
                Assert.Equal(new[] { "DalroTro" }, finestres);
                DateTime bloqueig = DateTime.ParseExact(File.ReadAllText("blockupdate"), "yyyyMMdd HH:mm:ss", null);
                // The one-minute window allows for the time between writing and reading the file.
                Assert.InRange(bloqueig, DateTime.Now.AddDays(1).AddMinutes(-1), DateTime.Now.AddDays(1));
            }
            finally
            {
                Environment.CurrentDirectory = treball;
            }
        }

        [Fact]
        public void JsonQueFaltaOMalFormat()
        {
            string desti = Arxiu("b.txt");
            // A missing JSON, and then one with a key's closing quote removed, should each show
            // one box and copy nothing.
            File.Delete(json);
            Executar(null);
            File.WriteAllText(json, JSONSerializer<Actualitzador>.Serialize(Act(Arxiu("a.txt", "a"), desti)).Replace("\"Obrir\":", "\"Obrir"));
            Executar(null);

            Assert.Equal(2, finestres.Count);
            Assert.False(esgotat);
            Assert.False(File.Exists(desti));
        }

        [Fact]
        public void EscapeTancaNomesQuanHaAcabat()
        {
            Actualitzador act = Act(Arxiu("no.txt"), Arxiu("b.txt"));
            act.Obrir = Programa(Arxiu("obert"));
            // tic counts every tick; ticLlista counts only ticks after a message box has been
            // recorded.
            int tic = 0, ticLlista = 0;
            bool obertaEnCopiar = false, obertaDespres = false;
            Executar(act, f =>
            {
                tic++;
                // Escape at tick 5 should leave the form visible at tick 10, while Escape ten
                // ticks after the error box should close it before the timeout.
                if (tic == 5)
                    Escapar(f);
                if (tic == 10)
                    obertaEnCopiar = f.Visible;
                if (finestres.Count > 0 && ++ticLlista == 10)
                {
                    obertaDespres = f.Visible;
                    Escapar(f);
                }
            });

            Assert.True(obertaEnCopiar);
            Assert.True(obertaDespres);
            Assert.False(esgotat);
        }

        [Fact]
        public void SerialitzaILlegeix()
        {
            // The paths need not exist, because only the JSON round trip is checked through the
            // re-serialized text.
            Actualitzador act = Act("/a/origen", "/b/desti");
            act.Obrir = "/b/programa";
            act.ProgramaOrigen = "/a/programa";

            Actualitzador llegit = JSONSerializer<Actualitzador>.DeSerialize(JSONSerializer<Actualitzador>.Serialize(act));

            Assert.Equal(JSONSerializer<Actualitzador>.Serialize(act), JSONSerializer<Actualitzador>.Serialize(llegit));
            Assert.Equal("/b/desti", llegit.Arxius[0].Desti);
            Assert.Equal("/a/programa", llegit.ProgramaOrigen);
        }
    }
}
