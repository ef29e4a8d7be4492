/*
 * Runs the program's windows against a simulated instrument for the tests. The constructor starts
 * socat, which creates a pty linked at Port and attaches a Python tester script to it, then starts
 * a thread that polls the open forms and answers each new dialog: relay-number and file dialogs
 * from the RelayNos and FilePaths queues, message boxes by recording their text. Open runs a
 * window on its own STA thread and waits until its start dialogs have used up the queued answers.
 * On and Click then marshal reads and actions to that thread, and Field reads private fields by
 * reflection. Answers must be queued before the action that opens their dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Relay_Tester;

/// <summary>
/// Test helper: the tester stand-in on a pty, and a window of the program run on its own UI thread
/// with its dialogs answered from code (Relay_Details, file dialogs, message boxes).
/// </summary>
sealed class Bench : IDisposable
{
    /// <summary>
    /// Walks up from the test binaries to the first folder holding "stubs"; the tester script path
    /// is built from it.
    /// </summary>
    static readonly string Root = FindRoot();
    /// <summary>
    /// Static initializers run before the type is first used, so the pump is started once per
    /// process, before any Bench exists.
    /// </summary>
    static readonly object pumpStarted = StartPump();

    readonly Process tester;
    readonly Thread answerer;
    /// <summary>
    /// Touched only on the answerer thread; it makes each form get answered once, however many
    /// polls see it.
    /// </summary>
    readonly HashSet<Form> answered = new HashSet<Form>();
    /// <summary>
    /// Written by Dispose on the test thread and read by the answerer loop, hence volatile.
    /// </summary>
    volatile bool running = true;

    public readonly string Port;
    public readonly Queue<string> RelayNos = new Queue<string>();
    public readonly Queue<string> FilePaths = new Queue<string>();
    public readonly List<string> Messages = new List<string>();
    public Form Window;

    /// <summary>The pty is linked at port, by default a new temporary path.</summary>
    public Bench(string testerArgs = "", string port = null)
    {
        Port = port ?? Path.Combine(Path.GetTempPath(), "relay_tty_" + Guid.NewGuid().ToString("N"));
        // Removes a link left by an earlier run, so the wait below sees the new pty and not the
        // old path.
        File.Delete(Port);
        // socat separates address options with commas, so commas in the tester arguments are
        // escaped to reach the script as one argument.
        tester = Process.Start(new ProcessStartInfo("socat",
            "PTY,link=" + Port + ",raw,echo=0 \"EXEC:python3 " + Root + "/stubs/tester.py " + testerArgs.Replace(",", "\\,") + "\"") { UseShellExecute = false });
        // socat makes the link only once the pty exists; the constructor waits up to 10 s for it.
        Until(() => File.Exists(Port), 10);
        answerer = new Thread(Answer) { IsBackground = true };
        answerer.Start();
    }

    /// <summary>Opens the test window as Program.Main does, answering its start dialogs with one relay no. and the CSV path.</summary>
    public DualCoreTestWindow Open(string relayName, string relayNo, string csv)
    {
        // The window's constructor shows its start dialogs at once, so their answers must be
        // queued before it is created.
        RelayNos.Enqueue(relayNo);
        FilePaths.Enqueue(csv);
        // Single throws unless exactly one catalogue entry has this name.
        return Open(() => new DualCoreTestWindow(Port, RelayType.Relays.Single(r => r.Name == relayName)));
    }

    public T Open<T>(Func<T> create) where T : Form
    {
        var ui = new Thread(() =>
        {
            Window = create();
            Application.Run(Window);
        });
        // WinForms needs an STA thread; marking it background keeps it from holding the test
        // process open.
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        // The start dialogs are answered only when both queues are empty and only the main form is
        // still open, so this waits for all three, up to 30 s.
        Until(() => Window != null && Window.IsHandleCreated && Window.Visible && RelayNos.Count == 0 && FilePaths.Count == 0 && Application.OpenForms.Count == 1, 30);
        return (T)Window;
    }

    /// <summary>
    /// Invoke runs the delegate on the window's UI thread and blocks until it returns its value.
    /// </summary>
    public T On<T>(Func<T> read) => (T)Window.Invoke(read);
    public void On(Action act) => Window.Invoke(act);
    public void Click(string button) => On(() => Field<Button>(Window, button).PerformClick());

    public static T Field<T>(object owner, string name)
    {
        var type = owner.GetType();
        // GetField does not return private fields declared on a base class, so the search climbs
        // the hierarchy until some type declares the name.
        while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
            type = type.BaseType;
        return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    public static void Until(Func<bool> condition, double seconds)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        // The condition is checked before any sleep, so one that already holds returns at once;
        // otherwise it is polled every 100 ms.
        while (!condition())
        {
            if (DateTime.Now > end)
                throw new TimeoutException("still waiting after " + seconds + " s");
            Thread.Sleep(100);
        }
    }

    void Answer()
    {
        while (running)
        {
            Thread.Sleep(100);
            Form[] forms;
            // Copying the collection can throw while the UI thread opens or closes a form; that
            // poll is skipped and the next one retries.
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { continue; }
            foreach (var form in forms.Where(f => f.IsHandleCreated && f.Visible && answered.Add(f)))
                form.BeginInvoke(new Action(() => Answer(form)));
        }
    }

    void Answer(Form form)
    {
        if (form is Relay_Details)
        {
            // A null relay no. cancels the dialog.
            string relayNo = RelayNos.Dequeue();
            // With a null relay no. the serial box gets just "SR-".
            Field<TextBox>(form, "srNoTxt").Text = "SR-" + relayNo;
            Field<TextBox>(form, "relayNoTxt").Text = relayNo;
            // Setting DialogResult on a modal form closes it and returns that result to whoever
            // showed it.
            form.DialogResult = relayNo == null ? DialogResult.Cancel : DialogResult.OK;
        }
        else if (form.GetType().Name == "DialogForm")
        {
            // The library's file dialog form is found by type name; typing the path into its combo
            // box and clicking its button mirrors a user.
            var dialog = Field<FileDialog>(form, "owner");
            Field<ComboBox>(dialog, "fileNameComboBox").Text = FilePaths.Dequeue();
            Field<Button>(dialog, "openSaveButton").PerformClick();
        }
        else if (form.GetType().Name == "MessageBoxForm")
        {
            // Said reads the list from the test thread, so both sides lock it.
            lock (Messages)
                Messages.Add(Field<string>(form, "msgbox_text"));
            // Yes/No questions get No; any other box gets OK.
            form.DialogResult = Field<MessageBoxButtons>(form, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.OK;
        }
    }

    public bool Said(string text)
    {
        lock (Messages)
            return Messages.Any(m => m.Contains(text));
    }

    public void Dispose()
    {
        running = false;
        // Disposing the main form on its own thread closes it and ends that thread's
        // Application.Run.
        if (Window != null && Window.IsHandleCreated)
            Window.Invoke(new Action(() => Window.Dispose()));
        if (!tester.HasExited)
            tester.Kill();
        File.Delete(Port);
    }

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            dir = dir.Parent;
        return dir.FullName;
    }

    static object StartPump()
    {
        new DataReceivedPump().Start();
        return true;
    }
}
