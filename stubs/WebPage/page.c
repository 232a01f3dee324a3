/* Stand-in for the WebGL page's JavaScript that the game reaches through [DllImport("__Internal")]:
   built into lib__Internal.so beside the program, it prints the address that it is asked to open. */
#include <stdio.h>

void openWindow(const char *url)
{
    printf("openWindow: %s\n", url);
    fflush(stdout);
}
