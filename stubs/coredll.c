/*
 * Stand-in for coredll.dll, the phone's system library, which does not exist here. Mono resolves
 * [DllImport("coredll.dll")] to libcoredll.so in the program's folder; the build compiles this
 * file there. It holds only the functions that the program calls.
 */
#include <stdint.h>
#include <stdlib.h>
#include <sys/stat.h>

#define FILE_ATTRIBUTE_READONLY 0x1
#define FILE_ATTRIBUTE_NORMAL 0x80
#define INVALID_FILE_ATTRIBUTES 0xFFFFFFFFu
#define SM_CXVSCROLL 2
#define WRITE_BITS (S_IWUSR | S_IWGRP | S_IWOTH)

/* A file's read-only attribute is the lack of its write permission; a missing file fails. */
uint32_t GetFileAttributes(const char *fileName)
{
    struct stat st;

    if (stat(fileName, &st) != 0)
        return INVALID_FILE_ATTRIBUTES;
    return (st.st_mode & WRITE_BITS) ? FILE_ATTRIBUTE_NORMAL : FILE_ATTRIBUTE_READONLY;
}

/* Read-only takes every write permission away; writable gives the owner write permission. */
int32_t SetFileAttributes(const char *fileName, uint32_t attributes)
{
    struct stat st;
    mode_t mode;

    if (stat(fileName, &st) != 0)
        return 0;
    mode = st.st_mode & 07777;
    mode = (attributes & FILE_ATTRIBUTE_READONLY) ? (mode & ~WRITE_BITS) : (mode | S_IWUSR);
    return chmod(fileName, mode) == 0;
}

/* The scroll bar width of the device's screen; other metrics are unknown and answer 0. */
int32_t GetSystemMetrics(int32_t index)
{
    return (index == SM_CXVSCROLL) ? 13 : 0;
}

/* Window style values (GWL_STYLE, GWL_EXSTYLE, ...) are kept for each window. */
struct window_long
{
    void *window;
    int32_t index;
    int32_t value;
    struct window_long *next;
};

static struct window_long *window_longs;

static struct window_long *FindWindowLong(void *window, int32_t index, int create)
{
    struct window_long *entry;

    for (entry = window_longs; entry != NULL; entry = entry->next)
        if (entry->window == window && entry->index == index)
            return entry;
    if (!create || (entry = calloc(1, sizeof(*entry))) == NULL)
        return NULL;
    entry->window = window;
    entry->index = index;
    entry->next = window_longs;
    window_longs = entry;
    return entry;
}

int32_t GetWindowLong(void *window, int32_t index)
{
    struct window_long *entry = FindWindowLong(window, index, 0);

    return entry ? entry->value : 0;
}

/* Returns the previous value, as the system's SetWindowLong does. */
int32_t SetWindowLong(void *window, int32_t index, int32_t value)
{
    struct window_long *entry = FindWindowLong(window, index, 1);
    int32_t previous;

    if (entry == NULL)
        return 0;
    previous = entry->value;
    entry->value = value;
    return previous;
}
