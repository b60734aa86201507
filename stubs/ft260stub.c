/*
 * Stand-in for the FT260 USB dongle and the QG40N sensor behind it (not FTDI's LibFT260).
 * It exports the LibFT260 functions that FT260Wrapper/src/FT260.cs declares (mapped by
 * FT260Wrapper.dll.config) and answers the dongle's text protocol as DongleInterface.cs speaks it;
 * every command and every reply ends with '\r'.
 *
 * The sensor's registers live in a plain text file, one "register=value" a line, named by the
 * environment variable QG40N_SENSOR_FILE (read at each open). No variable: no dongle. A variable
 * naming no file: a dongle without a sensor. The file is reloaded when its modification time
 * changes and written back after each "w" and "z". Keys "sd", "cSW<n>" and "ca<n>" in the file
 * give the dongle's version, switch states and ADC readings.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

enum { FT260_OK = 0, FT260_INVALID_HANDLE, FT260_DEVICE_NOT_FOUND, FT260_DEVICE_NOT_OPENED,
       FT260_DEVICE_OPEN_FAIL, FT260_DEVICE_CLOSE_FAIL, FT260_INCORRECT_INTERFACE,
       FT260_INCORRECT_CHIP_MODE, FT260_DEVICE_MANAGER_ERROR, FT260_IO_ERROR,
       FT260_INVALID_PARAMETER, FT260_NULL_BUFFER_POINTER, FT260_BUFFER_SIZE_ERROR,
       FT260_UART_SET_FAIL, FT260_RX_NO_DATA, FT260_GPIO_WRONG_DIRECTION, FT260_INVALID_DEVICE,
       FT260_OTHER_ERROR };

#define STUB_VERSION "3"            /* the dongle's version when the file has no "sd" key */
#define MAX_DEVS 32
#define MAX_REGS 512
#define BUF_LEN 1024

typedef struct {
    int used, uartInit;
    char path[1024];
    char in[BUF_LEN], out[BUF_LEN];
    size_t inLen, outLen;
    uint8_t flow, dataBits, parity, stopBits, breaking;
    uint32_t baud;
} Dev;

typedef struct { char key[16]; char value[128]; } Reg;

static Dev devs[MAX_DEVS];
static Reg regs[MAX_REGS];
static int regCount;
static char loadedPath[1024];
static struct timespec loadedTime;

static Dev *dev(void *h)
{
    Dev *d = (Dev *)h;
    return (d >= devs && d < devs + MAX_DEVS && d->used) ? d : NULL;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

static Reg *find(const char *key)
{
    for (int i = 0; i < regCount; i++)
        if (strcmp(regs[i].key, key) == 0) return &regs[i];
    return NULL;
}

static void set(const char *key, const char *value)
{
    Reg *r = find(key);
    if (!r && regCount < MAX_REGS) {
        r = &regs[regCount++];
        snprintf(r->key, sizeof r->key, "%s", key);
    }
    if (r) snprintf(r->value, sizeof r->value, "%s", value);
}

/* Loads the file when it is new or changed; returns 0 when there is no file (no sensor). */
static int loadFile(const char *path)
{
    struct stat st;
    char line[256];
    FILE *f;
    if (stat(path, &st) != 0) return 0;
    if (strcmp(path, loadedPath) == 0 && st.st_mtim.tv_sec == loadedTime.tv_sec
        && st.st_mtim.tv_nsec == loadedTime.tv_nsec) return 1;
    if (!(f = fopen(path, "r"))) return 0;
    regCount = 0;
    while (fgets(line, sizeof line, f)) {
        char *eq = strchr(line, '=');
        if (!eq) continue;
        *eq = 0;
        set(trim(line), trim(eq + 1));
    }
    fclose(f);
    snprintf(loadedPath, sizeof loadedPath, "%s", path);
    loadedTime = st.st_mtim;
    return 1;
}

static void save(const char *path)
{
    struct stat st;
    FILE *f = fopen(path, "w");
    if (!f) return;
    for (int i = 0; i < regCount; i++) fprintf(f, "%s=%s\n", regs[i].key, regs[i].value);
    fclose(f);
    if (stat(path, &st) == 0) loadedTime = st.st_mtim;
}

static int digits(const char *s)
{
    if (!*s) return 0;
    for (; *s; s++) if (*s < '0' || *s > '9') return 0;
    return 1;
}

static void reply(Dev *d, const char *text)
{
    int n = snprintf(d->out + d->outLen, BUF_LEN - d->outLen, "%s\r", text);
    if (n > 0) d->outLen += ((size_t)n < BUF_LEN - d->outLen) ? (size_t)n : 0;
}

/* Handles one command (without its '\r'). */
static void command(Dev *d, char *cmd)
{
    static const char *zeroPairs[][2] = { {"1025", "1150"}, {"1026", "1151"}, {"1027", "1152"},
                                          {"1045", "1130"}, {"1046", "1131"}, {"1047", "1132"} };
    char text[300];
    int sensor = loadFile(d->path);
    Reg *r;

    if (strcmp(cmd, "i\x1b~") == 0) {
        reply(d, "FM is ON");
    } else if (strcmp(cmd, "sd") == 0) {
        r = sensor ? find("sd") : NULL;
        reply(d, r ? r->value : STUB_VERSION);
    } else if (strncmp(cmd, "cSW", 3) == 0) {
        r = sensor ? find(cmd) : NULL;
        reply(d, r && (strcmp(r->value, "true") == 0 || atoi(r->value) != 0) ? "true" : "false");
    } else if (strncmp(cmd, "ca", 2) == 0) {
        r = sensor ? find(cmd) : NULL;
        snprintf(text, sizeof text, "%ld", r ? strtol(r->value, NULL, 10) : 0L);
        reply(d, text);
    } else if (!sensor || strncmp(cmd, "cp", 2) == 0) {
        /* no sensor answers; "cp<n>" selects the ADC type and gets no reply */
    } else if (strcmp(cmd, "ir") == 0) {
        reply(d, "ir > ?");
    } else if (cmd[0] == 'r') {
        r = digits(cmd + 1) ? find(cmd + 1) : NULL;
        snprintf(text, sizeof text, "%s > %s", cmd, r ? r->value : "?");
        reply(d, text);
    } else if (cmd[0] == 'w') {
        char *eq = strchr(cmd, '=');
        if (!eq) return;
        *eq = 0;
        char *key = trim(cmd + 1), *value = trim(eq + 1);
        if (!digits(key)) return;
        set(key, value);
        save(d->path);
        snprintf(text, sizeof text, "w%s = %s", key, value);
        reply(d, text);
    } else if (strcmp(cmd, "z") == 0) {
        for (size_t i = 0; i < sizeof zeroPairs / sizeof zeroPairs[0]; i++) {
            Reg *src = find(zeroPairs[i][1]);
            if (src && find(zeroPairs[i][0])) set(zeroPairs[i][0], src->value);
        }
        save(d->path);
    }
}

int FT260_CreateDeviceList(uint32_t *devNum)
{
    if (!devNum) return FT260_INVALID_PARAMETER;
    *devNum = getenv("QG40N_SENSOR_FILE") ? 1 : 0;
    return FT260_OK;
}

int FT260_OpenByVidPid(uint16_t vid, uint16_t pid, uint32_t deviceIndex, void **handle)
{
    const char *path = getenv("QG40N_SENSOR_FILE");
    if (!handle) return FT260_INVALID_PARAMETER;
    if (!path || vid != 0x0403 || pid != 0x6030 || deviceIndex != 0) return FT260_DEVICE_NOT_FOUND;
    for (int i = 0; i < MAX_DEVS; i++) {
        if (devs[i].used) continue;
        memset(&devs[i], 0, sizeof devs[i]);
        devs[i].used = 1;
        snprintf(devs[i].path, sizeof devs[i].path, "%s", path);
        loadedPath[0] = 0;      /* reload the file at each open */
        *handle = &devs[i];
        return FT260_OK;
    }
    return FT260_DEVICE_OPEN_FAIL;
}

int FT260_Open(int iDevice, void **handle)
{
    return FT260_OpenByVidPid(0x0403, 0x6030, (uint32_t)iDevice, handle);
}

int FT260_Close(void *handle)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    d->used = 0;
    return FT260_OK;
}

int FT260_UART_Init(void *handle)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    d->uartInit = 1;
    return FT260_OK;
}

int FT260_UART_Reset(void *handle)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    d->inLen = d->outLen = 0;
    return FT260_OK;
}

int FT260_SelectGpioAFunction(void *handle, int gpioAFunction)
{
    if (!dev(handle)) return FT260_INVALID_HANDLE;
    return (gpioAFunction == 0 || gpioAFunction == 3 || gpioAFunction == 4) ? FT260_OK : FT260_INVALID_PARAMETER;
}

int FT260_UART_SetBaudRate(void *handle, uint32_t baudRate)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    if (baudRate < 1200 || baudRate > 12000000) return FT260_INVALID_PARAMETER;
    d->baud = baudRate;
    return FT260_OK;
}

int FT260_UART_SetDataCharacteristics(void *handle, int dataBits, int stopBits, int parity)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    if ((dataBits != 7 && dataBits != 8) || (stopBits != 0 && stopBits != 2) || parity < 0 || parity > 4)
        return FT260_INVALID_PARAMETER;
    d->dataBits = (uint8_t)dataBits;
    d->stopBits = (uint8_t)stopBits;
    d->parity = (uint8_t)parity;
    return FT260_OK;
}

int FT260_UART_SetBreakOff(void *handle)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    d->breaking = 0;
    return FT260_OK;
}

int FT260_UART_SetFlowControl(void *handle, int flowControl)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    if (flowControl < 0 || flowControl > 4) return FT260_INVALID_PARAMETER;
    d->flow = (uint8_t)flowControl;
    return FT260_OK;
}

/* Fills the packed 9-byte UartConfig: flow, baud (little endian), data bits, parity, stop, break. */
int FT260_UART_GetConfig(void *handle, uint8_t *cfg)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    if (!cfg) return FT260_NULL_BUFFER_POINTER;
    cfg[0] = d->flow;
    for (int i = 0; i < 4; i++) cfg[1 + i] = (uint8_t)(d->baud >> (8 * i));
    cfg[5] = d->dataBits;
    cfg[6] = d->parity;
    cfg[7] = d->stopBits;
    cfg[8] = d->breaking;
    return FT260_OK;
}

int FT260_UART_Write(void *handle, const char *buffer, uint32_t bufferLength, uint32_t bytesToWrite, uint32_t *bytesWritten)
{
    Dev *d = dev(handle);
    uint32_t n = bytesToWrite < bufferLength ? bytesToWrite : bufferLength;
    if (!d) return FT260_INVALID_HANDLE;
    if (!d->uartInit) return FT260_DEVICE_NOT_OPENED;
    if (!buffer) return FT260_NULL_BUFFER_POINTER;
    for (uint32_t i = 0; i < n; i++) {
        if (buffer[i] == '\r') {
            d->in[d->inLen] = 0;
            d->inLen = 0;
            command(d, d->in);
        } else if (d->inLen < BUF_LEN - 1) {
            d->in[d->inLen++] = buffer[i];
        }
    }
    if (bytesWritten) *bytesWritten = n;
    return FT260_OK;
}

int FT260_UART_GetQueueStatus(void *handle, uint32_t *bytesInBuffer)
{
    Dev *d = dev(handle);
    if (!d) return FT260_INVALID_HANDLE;
    if (!bytesInBuffer) return FT260_INVALID_PARAMETER;
    *bytesInBuffer = (uint32_t)d->outLen;
    return FT260_OK;
}

int FT260_UART_Read(void *handle, char *buffer, uint32_t bufferLength, uint32_t bytesToRead, uint32_t *bytesReturned)
{
    Dev *d = dev(handle);
    size_t n = bytesToRead < bufferLength ? bytesToRead : bufferLength;
    if (!d) return FT260_INVALID_HANDLE;
    if (!d->uartInit) return FT260_DEVICE_NOT_OPENED;
    if (!buffer) return FT260_NULL_BUFFER_POINTER;
    if (n > d->outLen) n = d->outLen;
    memcpy(buffer, d->out, n);
    memmove(d->out, d->out + n, d->outLen - n);
    d->outLen -= n;
    if (bytesReturned) *bytesReturned = (uint32_t)n;
    return n ? FT260_OK : FT260_RX_NO_DATA;
}
