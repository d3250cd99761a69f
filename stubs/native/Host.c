/*
 * Stand-in for the app that embeds the player on a phone (not that app): it prints each string that
 * the scripts send to it and keeps the callback that they register for strings coming back.
 */
#include <stdio.h>

typedef void (*StringCallback)(const char *value);

static StringCallback callback;

void sendStringToHost(const char *value)
{
    printf("host received: %s\n", value);
    fflush(stdout);
}

void setStringCallback(StringCallback cb)
{
    callback = cb;
}
