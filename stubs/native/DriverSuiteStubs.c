/*
 * Stand-in for the driver suite's native DLLs, which talk to Windows' printer, scanner and device subsystems
 * (not here): StatusMonitorReg\SetStMonReg.dll, StatusMonitorReg\SetStMonScnReg.dll, BrotherHelpReg\SetBrHelpReg.dll
 * and NetScanInstDll\BrNsInst.dll, mapped to this library by <dllmap> in FendaTix.exe.config.
 * Each function prints one line naming the DLL, the function and its argument.
 */
#include <stdio.h>

static void report(const char *dll, const char *function, const char *argument)
{
    printf("%s %s(%s)\n", dll, function, argument ? argument : "");
    fflush(stdout);
}

void RemoveStsmonReg(const char *printerDriverName)
{
    report("SetStMonReg.dll", "RemoveStsmonReg", printerDriverName);
}

/* SetStMonScnReg.dll's RemoveStsmonReg, mapped here by <dllentry> */
void RemoveStsmonScnReg(const char *modelIFKey)
{
    report("SetStMonScnReg.dll", "RemoveStsmonReg", modelIFKey);
}

void RemoveReg(const char *section)
{
    report("SetBrHelpReg.dll", "RemoveReg", section);
}

void RemoveAutorunReg(const char *filePath)
{
    report("SetBrHelpReg.dll", "RemoveAutorunReg", filePath);
}

int UninstallNetworkScanner(const char *netScnHardwareId)
{
    report("BrNsInst.dll", "UninstallNetworkScanner", netScnHardwareId);
    return 0;
}
