/* A plain stand-in for the IFC Engine library (ifcengine), which can't be had here. It holds only the
 * calls that the IFCEmgd wrapper makes: a model is the text of an ISO-10303-21 exchange file. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* UTF-16 to UTF-8, surrogate pairs joined; the caller frees the result. */
static char *utf8_path(const uint16_t *name)
{
    size_t n = 0;
    while (name[n])
        n++;
    char *path = malloc(n * 3 + 1), *out = path;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = name[i];
        if (c >= 0xD800 && c < 0xDC00 && name[i + 1] >= 0xDC00 && name[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (name[++i] - 0xDC00);
        if (c < 0x80) {
            *out++ = (char)c;
        } else if (c < 0x800) {
            *out++ = (char)(0xC0 | c >> 6);
            *out++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *out++ = (char)(0xE0 | c >> 12);
            *out++ = (char)(0x80 | (c >> 6 & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        } else {
            *out++ = (char)(0xF0 | c >> 18);
            *out++ = (char)(0x80 | (c >> 12 & 0x3F));
            *out++ = (char)(0x80 | (c >> 6 & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return path;
}

/* Reads the named file; answers a model holding its text when its first statement is ISO-10303-21;
 * else 0. The repository and the schema name are not used. */
int64_t sdaiOpenModelBNUnicode(int64_t repository, const uint16_t *fileName, const uint16_t *schemaName)
{
    char *path = utf8_path(fileName);
    FILE *file = fopen(path, "rb");
    free(path);
    if (!file)
        return 0;
    size_t size = 0, capacity = 4096, got;
    char *text = malloc(capacity);
    while ((got = fread(text + size, 1, capacity - size - 1, file)) > 0) {
        size += got;
        if (size + 1 == capacity)
            text = realloc(text, capacity *= 2);
    }
    text[size] = 0;
    fclose(file);
    const char *start = text + strspn(text, " \t\r\n");
    if (strncmp(start, "ISO-10303-21", 12) != 0 || start[12 + strspn(start + 12, " \t\r\n")] != ';') {
        free(text);
        return 0;
    }
    return (int64_t)(intptr_t)text;
}

void sdaiCloseModel(int64_t model)
{
    free((char *)(intptr_t)model);
}
