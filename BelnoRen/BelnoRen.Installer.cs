using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.IO;
using System.Configuration.Install;
using System.Security.Principal;
using BelnoRen;
using BelnoRen.Messages;

[RunInstaller(true), DebuggerNonUserCode, DebuggerStepThrough]
[GeneratedCode("CSharpTest.Net.Generators", "1.10.1124.358")]
public class Installer : System.Configuration.Install.Installer
{
    private string[] Sources = Enum.GetNames(typeof(EventSources));
    readonly List<EventLogInstaller> _installBelnoRenBelnoRen;

    public Installer()
        : base()
    {
        _installBelnoRenBelnoRen = new List<EventLogInstaller>();

        EventLogInstaller installer;
        foreach (string s in Sources)
        {
            installer = new EventLogInstaller();
            installer.Log = "BelnoRen";
            installer.Source = s;
            installer.CategoryCount = 4;
            installer.UninstallAction = UninstallAction.Remove;
            Installers.Add(installer);
            _installBelnoRenBelnoRen.Add(installer);
        }
    }

    public override void Install(IDictionary state)
    {
        foreach (EventLogInstaller install in _installBelnoRenBelnoRen)
            install.CategoryResourceFile = install.MessageResourceFile =
                Path.GetFullPath(Context.Parameters["assemblypath"].Trim('\"'));

        try { EventLog.Delete("BelnoRen", "."); }
        catch { }

        base.Install(state);

        foreach (string s in Sources)
        {
            using (EventLog log = new EventLog("BelnoRen", ".", s))
            {
                log.MaximumKilobytes = 10 * 1024;
                log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 30);
            }
        }
    }
}
