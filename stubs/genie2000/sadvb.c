/*
 * STAND-IN for SadVB.dll, part of the native CAM runtime that SuperSYNTH/src/MCAIOx/CAM_IO.cs
 * calls through Win32.cs. It is not that runtime: it is written from those callers only and
 * exports only the entry points Win32.cs declares for SadVB.dll.
 * VBSadCreateDSC2 hands out handle numbers; the data sources behind them live in the Sad.dll
 * stand-in (sad.c), which sets one up on a handle's first open or create and drops it in
 * SadDeleteDSC.
 * The CAM time value is CAM_IO's XDATE: days since 12/30/1899, the time of day as the fraction.
 * The text forms are those CAM_IO passes and takes: the date as month/day/year (C_Time's short
 * date), the time as hours:minutes:seconds; back out, the date fills CAM_IO's 8-byte buffer as
 * MM/DD/YY and the time is HH:MM:SS. A time that is not set (C_Time's 00/00/0000) goes in as 0 and
 * comes back as no text, which CAM_IO reads as a new C_Time.
 */
#include <math.h>
#include <stdio.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

static int next_handle = 0;

/* Days from 1/1/1970 to the civil date (proleptic Gregorian). */
static long days_from_civil(long y, long m, long d)
{
    long era, yoe, doy;
    y -= m <= 2;
    era = (y >= 0 ? y : y - 399) / 400;
    yoe = y - era * 400;
    doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    return era * 146097 + yoe * 365 + yoe / 4 - yoe / 100 + doy - 719468;
}

static void civil_from_days(long z, long *y, long *m, long *d)
{
    long era, doe, yoe, doy, mp;
    z += 719468;
    era = (z >= 0 ? z : z - 146096) / 146097;
    doe = z - era * 146097;
    yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
    doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
    mp = (5 * doy + 2) / 153;
    *d = doy - (153 * mp + 2) / 5 + 1;
    *m = mp + (mp < 10 ? 3 : -9);
    *y = yoe + era * 400 + (*m <= 2);
}

EXPORT short VBSadCreateDSC2(int stConfig, int *hDSC, short fAdv, int hWin)
{
    *hDSC = ++next_handle;
    return 0;
}

EXPORT short VBfUtlStrToCAM(const unsigned char *szDate, const unsigned char *szTime, double *dCAMTime,
                            unsigned char *szFmt)
{
    int mo, d, y, h = 0, mi = 0, s = 0;
    char ampm[3] = "";
    *dCAMTime = 0;
    if (sscanf((const char *)szDate, "%d%*[/.-]%d%*[/.-]%d", &mo, &d, &y) != 3) return -1;
    sscanf((const char *)szTime, "%d:%d:%d %2s", &h, &mi, &s, ampm);
    if ((ampm[0] | 0x20) == 'p' && h < 12) h += 12;
    if ((ampm[0] | 0x20) == 'a' && h == 12) h = 0;
    if (y < 100) y += y < 30 ? 2000 : 1900;
    if (mo < 1 || mo > 12 || d < 1 || d > 31 || h < 0 || h > 23 || mi < 0 || mi > 59 || s < 0 || s > 59)
        return -1;
    *dCAMTime = (days_from_civil(y, mo, d) - days_from_civil(1899, 12, 30)) + (h * 3600 + mi * 60 + s) / 86400.0;
    return 0;
}

EXPORT short VBfUtlCAMToStr(double dCAMTime, unsigned char *szDate, unsigned char *szTime)
{
    char date[48];
    long secs, days, y, m, d;
    if (!isfinite(dCAMTime) || dCAMTime <= 0 || dCAMTime > 3e6) {
        szDate[0] = szTime[0] = 0;
        return -1;
    }
    secs = lround(dCAMTime * 86400.0);
    days = (long)floor(secs / 86400.0);
    secs -= days * 86400;
    civil_from_days(days + days_from_civil(1899, 12, 30), &y, &m, &d);
    snprintf(date, sizeof date, "%02ld/%02ld/%02ld", m, d, ((y % 100) + 100) % 100);
    memcpy(szDate, date, 8);
    sprintf((char *)szTime, "%02ld:%02ld:%02ld", secs / 3600, secs / 60 % 60, secs % 60);
    return 0;
}
