/*
 * Stand-in for the Windows shell's ShellExecute (shell32.dll), for running the program on Linux:
 * it prints the operation and the file it was asked to open, and answers as a successful call
 * (a value above 32).
 */
#include <stdio.h>
#include <stdint.h>

intptr_t ShellExecute(int hwnd, const char *operation, const char *file, const char *parameters, const char *directory, int show)
{
    printf("ShellExecute: %s %s\n", operation ? operation : "", file ? file : "");
    fflush(stdout);
    return 33;
}
