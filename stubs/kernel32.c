/* Stand-in for the kernel32.dll calls the updater makes on Windows, for running it under Mono:
 * load it with LD_PRELOAD (Mono then finds these symbols for [DllImport("kernel32.dll")]).
 *   STANDIN_WINVER  the Windows version it reports, "major.minor.build" (default 10.0.19045)
 *   STANDIN_WIN64   0 reports a 32-bit Windows (default: 64-bit)
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    uint32_t dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId;
    uint16_t szCSDVersion[128];
    uint16_t wServicePackMajor, wServicePackMinor, wSuiteMask;
    uint8_t wProductType, wReserved;
} OSVERSIONINFOEXW;

typedef struct {
    uint16_t wProcessorArchitecture, wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress, *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity;
    uint16_t wProcessorLevel, wProcessorRevision;
} SYSTEM_INFO;

int GetVersionExW(OSVERSIONINFOEXW *info)
{
    const char *version = getenv("STANDIN_WINVER");
    unsigned major = 10, minor = 0, build = 19045;
    if (version)
        sscanf(version, "%u.%u.%u", &major, &minor, &build);
    memset((char *)info + sizeof(uint32_t), 0, info->dwOSVersionInfoSize - sizeof(uint32_t));
    info->dwMajorVersion = major;
    info->dwMinorVersion = minor;
    info->dwBuildNumber = build;
    info->dwPlatformId = 2; /* VER_PLATFORM_WIN32_NT */
    return 1;
}

void GetNativeSystemInfo(SYSTEM_INFO *info)
{
    const char *win64 = getenv("STANDIN_WIN64");
    memset(info, 0, sizeof *info);
    info->wProcessorArchitecture = win64 && strcmp(win64, "0") == 0 ? 0 /* x86 */ : 9 /* AMD64 */;
    info->dwPageSize = 4096;
    info->dwNumberOfProcessors = 1;
}

/* Windows keeps the state per thread and returns the previous one. */
static __thread uint32_t execution_state = 0x80000000u; /* ES_CONTINUOUS */

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = execution_state;
    if (flags & 0x80000000u)
        execution_state = flags;
    return previous;
}
