/* Stand-in for the two console calls of Windows' kernel32.dll that 060's updater makes
 * (Program.AllocConsole / FreeConsole, before "restore" writes to the console), for Linux/Mono
 * builds. Mono sends kernel32.dll to its own runtime, which has neither; the updater's
 * PelvaVio.Client.Updater.exe.config maps the two names to this library (libkernel32_console.so,
 * built beside the updater). A Linux process cannot be given a new console: it writes to the
 * terminal it was started from, so AllocConsole fails as Windows' does for a process that already
 * has one (FALSE), and FreeConsole succeeds. */

int AllocConsole(void) { return 0; }

int FreeConsole(void) { return 1; }
