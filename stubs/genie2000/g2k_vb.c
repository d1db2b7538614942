/*
 * STAND-IN for G2K_VB.dll, part of the native CAM runtime that SuperSYNTH/src/MCAIOx uses
 * through Win32.cs. It is not that runtime: its one entry point reports the runtime present, so
 * that Spectrum_IO.CAM_Available and CAM_IO go on to the Sad.dll and SadVB.dll stand-ins.
 */
#define EXPORT __attribute__((visibility("default")))

EXPORT short bG2KEnv(void)
{
    return 1;
}
