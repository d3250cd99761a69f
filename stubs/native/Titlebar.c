/*
 * Stand-in for the macOS title bar plugin libTitlebar (not the plugin itself): there is no window
 * here to change, so each call only says what it would do.
 */
#include <stdio.h>

int ShowTitleBar(void)
{
    puts("title bar shown");
    fflush(stdout);
    return 0;
}

int HideTitleBar(void)
{
    puts("title bar hidden");
    fflush(stdout);
    return 0;
}
