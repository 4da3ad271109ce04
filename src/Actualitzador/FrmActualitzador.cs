/*
 * Runs a file-copy update from actualitzar.json in the program's startup folder and shows its
 * progress in a borderless window. On load the form clears the designer's sample values and starts
 * bgWorker. Its DoWork reads the JSON, fills in the program name, file count and icon, then copies
 * each file pair while updating the counter, a time estimate and the bar. When the worker
 * completes, the product versions of ProgramaOrigen and Obrir are compared. A separate thread then
 * starts Obrir and closes the form, only closes it, or shows the collected copy errors.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JSON;

namespace DalroTro.Act
{
    public partial class FrmActualitzador : Form
    {
        /// <summary>
        /// Path of the program to start when updating ends; it is assigned only after the copy loop
        /// finishes, so it stays null if finding, reading or parsing the JSON throws.
        /// </summary>
        public string obrir;
        /// <summary>
        /// Collected copy-failure text; null or whitespace means every attempted copy succeeded,
        /// and that decides whether Obrir is started.
        /// </summary>
        public string errors = null;
        /// <summary>
        /// Number of entries in Arxius, used for the counter label and the time estimate.
        /// </summary>
        private int arxCount = 0;
        /// <summary>
        /// ProgramaOrigen from the JSON; when set, its product version is checked against Obrir
        /// after the worker completes.
        /// </summary>
        private string pOrigen;

        public FrmActualitzador()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the worker thread: any exception while finding, reading or parsing the file is
        /// shown in a message box and ends the method, leaving obrir null.
        /// </summary>
        private void TractarJSON(string arxiu)
        {
            try
            {
                // Takes the first startup-folder match for the name; with no match this is null,
                // and ReadAllText then throws into the outer catch.
                string fitxer = Directory.GetFiles(Application.StartupPath, arxiu).FirstOrDefault();
                string jsonString = File.ReadAllText(fitxer);

                Actualitzador act = JSONSerializer<Actualitzador>.DeSerialize(jsonString);

                AssignarTextLabel(act.Programa);
                arxCount = act.Arxius.Count;
                // Shows "1/N" before any copy, through the default progres of 1.
                AssignarTextLabel(arxCount);
                AssignarImatge(act.Icona);
                pOrigen = act.ProgramaOrigen;

                int progress = 0;
                Thread.Sleep(2000);
                DateTime dtInici = DateTime.Now;
                int rem = 0;
                foreach (Arxius arx in act.Arxius)
                {
                    // Entries whose source path contains "actualitzador" in any letter case are
                    // not copied but still count toward progress.
                    if (!arx.Origen.ToLower().Contains("actualitzador"))
                    {
                        try
                        {
                            // Overwrites an existing destination file.
                            File.Copy(arx.Origen, arx.Desti, true);
                        }
                        catch (Exception)
                        {
                            ModifyProgressBarColor.SetState(pgBar, 2);
                            // The heading is added only on the first failure, since errors starts
                            // out null.
                            if (string.IsNullOrWhiteSpace(errors))
                            {
                                errors += "Error al copiar els arxius\r\n";
                            }
                            errors += string.Format("\r\n{0}\r\n{1}", arx.Origen, arx.Desti) + "\r\n";
                        }
                    }

                    progress++;
                    AssignarTextLabel(arxCount, progress);
                    // An estimate is shown at progress 11, 21, 31 and so on, so a list of ten
                    // files or fewer never shows one.
                    if (progress > rem + 10)
                    {
                        // Scales elapsed time by remaining over done, both taken with progress +
                        // 1; e.g. 100 files at progress 11 after 22 s gives 22 × 88 / 12 ≈ 161 s,
                        // shown as "2 minuts 41 segons".
                        TimeSpan timeRemaining = TimeSpan.FromTicks(DateTime.Now.Subtract(dtInici).Ticks * (arxCount - (progress + 1)) / (progress + 1));
                        AssignarTextLabel(timeRemaining);
                        rem += 10;
                    }

                    // Integer percentage, e.g. 7 of 15 gives 46; an empty list never enters the
                    // loop, so there is no division by zero.
                    bgWorker.ReportProgress(progress * 100 / act.Arxius.Count);
                }

                obrir = act.Obrir;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                MessageBox.Show(err.Message);
            }
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TractarJSON("actualitzar.json");
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgBar.Value = e.ProgressPercentage;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The version check runs only when the JSON named a ProgramaOrigen.
            if (!string.IsNullOrWhiteSpace(pOrigen))
            {
                FileVersionInfo fvInfoOriginal = FileVersionInfo.GetVersionInfo(pOrigen);
                string cvOriginal = fvInfoOriginal.ProductVersion;
                FileVersionInfo fvInfoNew = FileVersionInfo.GetVersionInfo(obrir);
                string cvNew = fvInfoNew.ProductVersion;

                // Different product version strings mean the copied program does not match its
                // source; a file named blockupdate in the current directory then records the time
                // one day ahead in yyyyMMdd HH:mm:ss form.
                if (cvOriginal != cvNew)
                {
                    MessageBox.Show("El programa no s'ha actualitzat correctament", "DalroTro");
                    File.WriteAllText("blockupdate", DateTime.Now.AddDays(1).ToString("yyyyMMdd HH:mm:ss"));
                }
            }

            // The final step runs on its own thread, so its five-second wait does not block the
            // UI; closing goes back through TancarFormulari.
            Thread thrProg = new Thread(new ThreadStart(ObrirTancarProgramaMostrarError));
            thrProg.Start();
        }

        /// <summary>
        /// With no errors and a path, starts Obrir and closes; with no path, only closes; otherwise
        /// waits five seconds and shows the error list, leaving the form open.
        /// </summary>
        private void ObrirTancarProgramaMostrarError()
        {
            if (string.IsNullOrWhiteSpace(errors) && obrir != null)
            {
                Process.Start(obrir);
                TancarFormulari();
            }
            else if (obrir == null)
            {
                TancarFormulari();
            }
            else
            {
                Thread.Sleep(5000);
                MessageBox.Show(errors, "Error al copiar els següents arxius");
            }
        }

        /// <summary>
        /// Escape closes the window only once the worker has finished; the key is passed on to the
        /// base handler either way.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                if (!bgWorker.IsBusy)
                {
                    this.Close();
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Decodes the base64 text to bytes and builds an image from a memory stream over them;
        /// invalid base64 throws FormatException.
        /// </summary>
        public Image Base64ToImage(string base64String)
        {
            byte[] imageBytes = Convert.FromBase64String(base64String);
            using (var ms = new MemoryStream(imageBytes, 0, imageBytes.Length))
            {
                return Image.FromStream(ms, true);
            }
        }

        /// <summary>
        /// Called from the thread started in RunWorkerCompleted, so Close is posted to the UI
        /// thread.
        /// </summary>
        private void TancarFormulari()
        {
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)delegate () { this.Close(); });
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Each AssignarTextLabel overload posts with BeginInvoke when called off the UI thread, so
        /// the worker never waits for the update.
        /// </summary>
        private void AssignarTextLabel(string text)
        {
            if (lblPrograma.InvokeRequired)
                lblPrograma.BeginInvoke((MethodInvoker)delegate () { lblPrograma.Text = text; });
            else
            {
                lblPrograma.Text = text;
            }
        }

        private void AssignarTextLabel(int arxius, int progres = 1)
        {
            // Counter text, e.g. progres 3 and arxius 15 give "3/15".
            string text = $"{progres}/{arxius}";
            if (lblProgress.InvokeRequired)
                lblProgress.BeginInvoke((MethodInvoker)delegate () { lblProgress.Text = text; });
            else
            {
                lblProgress.Text = text;
            }
        }

        private void AssignarTextLabel(TimeSpan timeRemaining)
        {
            // Whole minutes come from TotalMinutes and segons is the 0–59 seconds part; under one
            // minute only segons is shown, e.g. 45 s gives "45 segons".
            int minuts = Convert.ToInt32(Math.Floor(timeRemaining.TotalMinutes));
            int segons = timeRemaining.Seconds;
            string text = (minuts > 0 ? (minuts.ToString() + " minuts ") : "") + segons.ToString() + " segons";

            if (lblTemps.InvokeRequired)
                lblTemps.BeginInvoke((MethodInvoker)delegate () { lblTemps.Text = text; });
            else
            {
                lblTemps.Text = text;
            }
        }

        /// <summary>
        /// The icon comes from the JSON as base64; decoding happens on the calling thread and only
        /// the assignment is marshalled.
        /// </summary>
        private void AssignarImatge(string icona)
        {
            Image img = Base64ToImage(icona);
            if (pbIcona.InvokeRequired)
                pbIcona.BeginInvoke((MethodInvoker)delegate () { pbIcona.Image = img; });
            else
            {
                pbIcona.Image = img;
            }
        }

        /// <summary>
        /// Clears the designer's sample values (25%, "1/15", a time) before the worker starts.
        /// </summary>
        private void FrmActualitzador_Load(object sender, EventArgs e)
        {
            pgBar.Value = 0;
            lblProgress.Text = "";
            lblTemps.Text = "";
            ModifyProgressBarColor.SetState(pgBar, 2);

            if (!bgWorker.IsBusy)
            {
                // Start the asynchronous operation.
                bgWorker.RunWorkerAsync();
            }
        }
    }
}
