/* Stand-in for the native B20/B40 update library libb2040 (the real one and its device are not
 * to be had). It keeps the firmware buffer it is given and, on doUpdate, walks it and reports
 * CONNECTING, then UPDATING with the share of the buffer walked, up to 100, through the callback. */
#include <stdlib.h>
#include <string.h>

typedef struct { char state[32]; int progress; } updateProgress_t;
typedef void (*progress_callback)(updateProgress_t progress);
typedef struct { progress_callback callback; const unsigned char *content; int length; } RCB2040Controller;

void *b2040_malloc(unsigned int size) { return malloc(size); }
void b2040_free(void *memory) { free(memory); }
void b2040_delete(RCB2040Controller *controller) { free(controller); }

RCB2040Controller *RCB2040Controller_construct(progress_callback callback)
{
    RCB2040Controller *controller = calloc(1, sizeof(RCB2040Controller));
    controller->callback = callback;
    return controller;
}

void RCB2040Controller_deconstruct(RCB2040Controller *controller) { memset(controller, 0, sizeof(*controller)); }

void RCB2040Controller_setFirmwareContent(RCB2040Controller *controller, const unsigned char *content, int length)
{
    controller->content = content;
    controller->length = length;
}

static void report(RCB2040Controller *controller, const char *state, int progress)
{
    updateProgress_t current;
    memset(&current, 0, sizeof(current));
    strncpy(current.state, state, sizeof(current.state) - 1);
    current.progress = progress;
    controller->callback(current);
}

void RCB2040Controller_doUpdate(RCB2040Controller *controller)
{
    report(controller, "CONNECTING", 0);
    if (controller->content == NULL || controller->length <= 0) {
        report(controller, "ERROR", 0);
        return;
    }
    int step = controller->length / 20 > 0 ? controller->length / 20 : 1;
    for (int offset = 0; offset < controller->length; offset += step) {
        int end = offset + step < controller->length ? offset + step : controller->length;
        report(controller, "UPDATING", (int)((long)end * 100 / controller->length));
    }
}
