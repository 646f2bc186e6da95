// Stand-in for the geckofx browser control (Gecko.GeckoWebBrowser and the few types the forms
// use). It is not a browser engine: it fetches a page over HTTP, shows the page's text and lists
// each element that has an href or a rel attribute as a button. A click raises DomClick with that
// element, then opens target="_blank" links through CreateWindow, hands download links to
// LauncherDialog.Download and navigates to any other href.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Gecko.Events;

namespace Gecko
{
    public static class Xpcom
    {
        // Nothing to start: the stand-in has no engine.
        public static void Initialize(string binDirectory) { }
    }

    public class GeckoElement
    {
        private readonly Dictionary<string, string> atributos;

        public GeckoElement(Dictionary<string, string> atributos, string texto)
        {
            this.atributos = atributos;
            TextContent = texto;
        }

        internal string TextContent { get; private set; }

        public string GetAttribute(string name)
        {
            string valor;
            return atributos.TryGetValue(name.ToLowerInvariant(), out valor) ? valor : null;
        }
    }

    public class DomEventTarget
    {
        private readonly GeckoElement elemento;

        public DomEventTarget(GeckoElement elemento) { this.elemento = elemento; }

        public GeckoElement CastToGeckoElement() { return elemento; }
    }

    public class DomMouseEventArgs : EventArgs
    {
        public DomMouseEventArgs(GeckoElement elemento) { Target = new DomEventTarget(elemento); }

        public DomEventTarget Target { get; private set; }
    }

    public class GeckoCreateWindowEventArgs : EventArgs
    {
        public GeckoCreateWindowEventArgs(string uri) { Uri = uri; InitialWidth = 800; InitialHeight = 600; }

        public string Uri { get; private set; }
        public bool Cancel { get; set; }
        public int InitialWidth { get; set; }
        public int InitialHeight { get; set; }
    }

    public class LauncherDialogEvent : EventArgs
    {
        public LauncherDialogEvent(string url, string filename) { Url = url; Filename = filename; }

        public string Url { get; private set; }
        public string Filename { get; private set; }
    }

    public static class LauncherDialog
    {
        public static event EventHandler<LauncherDialogEvent> Download;

        internal static void OnDownload(object sender, LauncherDialogEvent e)
        {
            var handler = Download;
            if (handler != null) handler(sender, e);
        }
    }

    public class GeckoWebBrowser : Control
    {
        private static readonly Regex Etiqueta = new Regex(@"<([a-zA-Z][\w-]*)([^>]*)>(?:([^<]*)</\1>)?", RegexOptions.Singleline);
        private static readonly Regex Atributo = new Regex(@"([\w-]+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?");
        private readonly TextBox texto = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        private readonly FlowLayoutPanel enlaces = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private int navegacion;

        public GeckoWebBrowser()
        {
            Controls.Add(texto);
            Controls.Add(enlaces);
        }

        public bool NoDefaultContextMenu { get; set; }
        public bool UseHttpActivityObserver { get; set; }
        private string url;

        public event EventHandler<GeckoDocumentCompletedEventArgs> DocumentCompleted;
        public event EventHandler<DomMouseEventArgs> DomClick;
        public event EventHandler<GeckoCreateWindowEventArgs> CreateWindow;

        /// <summary>
        /// Fetches the page in the background; DocumentCompleted is raised afterwards on the
        /// calling thread's context, also when the fetch fails.
        /// </summary>
        public void Navigate(string url)
        {
            int esta = ++navegacion;
            this.url = url;
            var contexto = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            Task.Run(() =>
            {
                string pagina;
                try
                {
                    using (var cliente = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                        pagina = cliente.DownloadString(url);
                }
                catch (Exception ex)
                {
                    pagina = "<p>Error: " + WebUtility.HtmlEncode(ex.Message) + "</p>";
                }
                contexto.Post(_ =>
                {
                    if (esta != navegacion || IsDisposed) return;
                    Mostrar(pagina);
                    var handler = DocumentCompleted;
                    if (handler != null) handler(this, new GeckoDocumentCompletedEventArgs());
                }, null);
            });
        }

        /// <summary>
        /// Unlike geckofx, which halts the load, this leaves the background fetch running and only
        /// makes its result be dropped when it arrives.
        /// </summary>
        public void Stop() { navegacion++; }

        private void Mostrar(string pagina)
        {
            enlaces.Controls.Clear();
            foreach (Match m in Etiqueta.Matches(pagina))
            {
                var atributos = new Dictionary<string, string>();
                foreach (Match a in Atributo.Matches(m.Groups[2].Value))
                    atributos[a.Groups[1].Value.ToLowerInvariant()] = WebUtility.HtmlDecode(a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value);
                if (!atributos.ContainsKey("href") && !atributos.ContainsKey("rel")) continue;
                var elemento = new GeckoElement(atributos, WebUtility.HtmlDecode(m.Groups[3].Value.Trim()));
                var boton = new Button { AutoSize = true, FlatStyle = FlatStyle.Flat, ForeColor = Color.Blue };
                boton.Text = elemento.TextContent != "" ? elemento.TextContent : elemento.GetAttribute("href") ?? elemento.GetAttribute("rel");
                boton.Click += (s, e) => Pulsar(elemento);
                enlaces.Controls.Add(boton);
            }
            texto.Text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(pagina, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]*>", " "));
        }

        private void Pulsar(GeckoElement elemento)
        {
            var handler = DomClick;
            if (handler != null) handler(this, new DomMouseEventArgs(elemento));

            string href = elemento.GetAttribute("href");
            if (href == null) return;
            Uri destino;
            href = Uri.TryCreate(new Uri(url), href, out destino) ? destino.ToString() : href;

            if (elemento.GetAttribute("target") == "_blank")
            {
                var args = new GeckoCreateWindowEventArgs(href);
                var crear = CreateWindow;
                if (crear != null) crear(this, args);
                if (args.Cancel) return;
                var navegador = new GeckoWebBrowser { Dock = DockStyle.Fill };
                var ventana = new Form { ClientSize = new Size(args.InitialWidth, args.InitialHeight), Text = href };
                ventana.Controls.Add(navegador);
                ventana.Show();
                navegador.Navigate(href);
            }
            else if (elemento.GetAttribute("download") != null)
            {
                string nombre = elemento.GetAttribute("download");
                if (nombre == "") nombre = System.IO.Path.GetFileName(destino != null ? destino.AbsolutePath : href);
                LauncherDialog.OnDownload(this, new LauncherDialogEvent(href, nombre));
            }
            else
            {
                Navigate(href);
            }
        }
    }
}

namespace Gecko.Events
{
    public class GeckoDocumentCompletedEventArgs : EventArgs { }
}
