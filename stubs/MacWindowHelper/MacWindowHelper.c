/*
 * Stand-in for the macOS window helper library, which is not here. It serves the window enumeration
 * that the plug-in's WindowController runs: GetFirstWindow, GetNextWindow and FreeWindowList.
 * The windows are the lines of the file named by the environment variable MOUSEMOVE_WINDOWS,
 * tab-separated: owner, title, pid, layer, width|height|x|y. The file is read anew at each
 * GetFirstWindow; no variable or no file means no windows. Each window is handed out as an array of
 * five UTF-8 strings in that order, which the caller gives back to FreeWindowList. An empty field is
 * handed out as a null pointer, as for a window without a title.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FIELDS 5

static FILE *windows = NULL;

/* Splits the next line of the file into a new array of five strings; NULL at the end of the file. */
static char **read_window(void)
{
    char line[4096];
    while (windows != NULL && fgets(line, sizeof line, windows) != NULL)
    {
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '\0') continue;

        char **window = calloc(FIELDS, sizeof(char *));
        char *field = line;
        for (int i = 0; i < FIELDS; i++)
        {
            char *end = field != NULL ? strchr(field, '\t') : NULL;
            if (end != NULL) *end = '\0';
            window[i] = field != NULL && *field != '\0' ? strdup(field) : NULL;
            field = end != NULL ? end + 1 : NULL;
        }
        return window;
    }
    return NULL;
}

char **GetFirstWindow(void)
{
    if (windows != NULL) fclose(windows);
    const char *path = getenv("MOUSEMOVE_WINDOWS");
    windows = path != NULL ? fopen(path, "r") : NULL;
    return read_window();
}

char **GetNextWindow(void)
{
    char **window = read_window();
    if (window == NULL && windows != NULL)
    {
        fclose(windows);
        windows = NULL;
    }
    return window;
}

void FreeWindowList(char **window)
{
    if (window == NULL) return;
    for (int i = 0; i < FIELDS; i++) free(window[i]);
    free(window);
}
