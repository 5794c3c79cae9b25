/* Stand-in for the native live audio player liveAudio.dll of the kiosk form: it keeps the player's
   state (server, stream, muted) and reports every call on standard output instead of playing. */
#include <stdio.h>
#include <stdint.h>

static char host[256];
static int port, playing, muted, initialized;

static void narrow(const uint16_t *s, char *out, int size)
{
    int i = 0;
    for (; s && s[i] && i < size - 1; i++) out[i] = s[i] < 128 ? (char)s[i] : '?';
    out[i] = 0;
}

int64_t InitAudio(void *hwnd, const uint16_t *hostAddr, int hostPort, int buffering, int version, int logWrite)
{
    narrow(hostAddr, host, sizeof host);
    port = hostPort;
    initialized = 1;
    printf("liveAudio: init %s:%d buffering=%d version=%d\n", host, port, buffering, version);
    fflush(stdout);
    return 0;
}

int64_t playSound(const uint16_t *aspcode, const uint16_t *kaijocd, int lane)
{
    char a[64], k[64];
    if (!initialized) return -1;
    narrow(aspcode, a, sizeof a);
    narrow(kaijocd, k, sizeof k);
    playing = 1;
    printf("liveAudio: play %s/%s lane %d from %s:%d\n", a, k, lane, host, port);
    fflush(stdout);
    return 0;
}

int64_t stopSound(void)
{
    playing = 0;
    printf("liveAudio: stop\n");
    fflush(stdout);
    return 0;
}

int64_t releaseAudio(void)
{
    initialized = playing = 0;
    printf("liveAudio: release %s:%d\n", host, port);
    fflush(stdout);
    return 0;
}

int64_t muteAudio(int on)
{
    muted = on != 0;
    printf("liveAudio: mute %s\n", muted ? "on" : "off");
    fflush(stdout);
    return 0;
}
