/*
 * Stand-in for the SRF32 RFID card reader library (SRF32.dll), for running the program on Linux
 * without the device. It simulates one reader with one card. The card lies on the reader when the
 * file named by the environment variable SRF32_CARD exists; the file holds one line:
 *     KIND CODE [LOCK PASSWORD]
 * KIND is T5557 or EM4305, CODE the card's five bytes as 10 hex digits, PASSWORD 8 hex digits.
 * Example: echo "T5557 0012345678" > /tmp/card; SRF32_CARD=/tmp/card mono DRANOLIO.exe
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    char kind[16];
    unsigned char code[5];
    int locked;
    unsigned char password[4];
} card_t;

static int parse_hex(const char *s, unsigned char *out, int n)
{
    for (int i = 0; i < n; i++) {
        unsigned int b;
        if (sscanf(s + 2 * i, "%2x", &b) != 1)
            return 0;
        out[i] = (unsigned char)b;
    }
    return 1;
}

/* Reads the card lying on the reader; 0 when there is none. */
static int read_card(card_t *c)
{
    const char *path = getenv("SRF32_CARD");
    char code[32] = "", lock[16] = "", pass[32] = "";
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f)
        return 0;
    memset(c, 0, sizeof(*c));
    int n = fscanf(f, "%15s %31s %15s %31s", c->kind, code, lock, pass);
    fclose(f);
    if (n < 2 || strlen(code) != 10 || !parse_hex(code, c->code, 5))
        return 0;
    c->locked = n == 4 && strcmp(lock, "LOCK") == 0 && parse_hex(pass, c->password, 4);
    return 1;
}

static int write_card(const card_t *c)
{
    FILE *f = fopen(getenv("SRF32_CARD"), "w");
    if (!f)
        return 0;
    fprintf(f, "%s %02X%02X%02X%02X%02X", c->kind, c->code[0], c->code[1], c->code[2], c->code[3], c->code[4]);
    if (c->locked)
        fprintf(f, " LOCK %02X%02X%02X%02X", c->password[0], c->password[1], c->password[2], c->password[3]);
    fprintf(f, "\n");
    fclose(f);
    return 1;
}

/* The reader is held by one handle at a time, as a device is: opening it again fails (-1) until
 * s_exit releases it. */
static int opened;

int s_init(unsigned short port, int baud, unsigned short dtr, unsigned short rts)
{
    if (opened)
        return -1;
    opened = 1;
    fprintf(stderr, "SRF32: reader opened on port %u\n", port);
    return 1;
}

unsigned short s_exit(int h)
{
    if (h <= 0 || !opened)
        return 1;
    opened = 0;
    fprintf(stderr, "SRF32: reader released\n");
    return 0;
}

unsigned short s_bell(int h, unsigned short time)
{
    if (h <= 0)
        return 1;
    fprintf(stderr, "SRF32: beep %u\n", time);
    return 0;
}

/* Returns 5 and the card's five bytes, 0 without a card. */
unsigned short s_emid_read(int h, unsigned char *emid)
{
    card_t c;
    if (h <= 0 || !read_card(&c))
        return 0;
    memcpy(emid, c.code, 5);
    return 5;
}

/* Returns 4 (one word read) for an EM4305 card, 0 for any other or none. */
unsigned short s_em4305_readWord(int h, unsigned short rf_freq, unsigned short block, unsigned char *data)
{
    card_t c;
    if (h <= 0 || !read_card(&c) || strcmp(c.kind, "EM4305") != 0)
        return 0;
    memcpy(data, c.code + 1, 4);
    return 4;
}

/* A locked card takes a new code only with its password; type 1 locks it with the given one. */
static unsigned short write_emid(int h, const char *kind, const unsigned char *emid, unsigned short type, const unsigned char *password)
{
    card_t c;
    if (h <= 0 || !read_card(&c) || strcmp(c.kind, kind) != 0)
        return 1;
    if (c.locked && memcmp(c.password, password, 4) != 0)
        return 2;
    memcpy(c.code, emid, 5);
    if (type == 1) {
        c.locked = 1;
        memcpy(c.password, password, 4);
    }
    return write_card(&c) ? 0 : 1;
}

unsigned short s_emid_WriteT5557(int h, unsigned char *emid, unsigned short type, unsigned char *password)
{
    return write_emid(h, "T5557", emid, type, password);
}

unsigned short s_emid_WriteEM4305(int h, unsigned char *emid, unsigned short type, unsigned char *password)
{
    return write_emid(h, "EM4305", emid, type, password);
}
