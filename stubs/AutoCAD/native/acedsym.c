/* Stand-in for AutoCAD: the two native exports DorveLia P/Invokes (acedPutSym, acedGetSym), written from its callers.
   A table of LISP symbol name -> value pointer (the pointer is what ResultBuffer.UnmanagedObject handed out).
   Names are UTF-16 (CharSet.Unicode) and compared without regard to ASCII case, as LISP symbols are.
   Several copies of this library may be loaded in one process (the host's and one beside each plug-in); they share
   one table, whose address the first copy leaves in the environment variable ACEDSYM_TABLE ("pid:address"). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

#define RTNORM 5100
#define RTERROR (-5001)

typedef struct { uint16_t name[128]; void* value; } entry;
typedef struct { int count, cap; entry* items; } table;

static table* tbl(void)
{
    static table* t;
    if (!t) {
        const char* e = getenv("ACEDSYM_TABLE");
        char* rest = NULL;
        if (e && strtol(e, &rest, 10) == (long)getpid() && *rest == ':') t = (table*)(uintptr_t)strtoull(rest + 1, NULL, 16);
        else {
            char buf[64];
            t = (table*)calloc(1, sizeof(table));
            snprintf(buf, sizeof buf, "%ld:%llx", (long)getpid(), (unsigned long long)(uintptr_t)t);
            setenv("ACEDSYM_TABLE", buf, 1);
        }
    }
    return t;
}

static uint16_t up(uint16_t c) { return c >= 'a' && c <= 'z' ? (uint16_t)(c - 32) : c; }

static int same(const uint16_t* a, const uint16_t* b)
{
    for (; *a && *b; a++, b++) if (up(*a) != up(*b)) return 0;
    return *a == *b;
}

static entry* find(const uint16_t* name)
{
    table* t = tbl();
    for (int i = 0; i < t->count; i++) if (same(t->items[i].name, name)) return &t->items[i];
    return NULL;
}

int acedPutSym(const uint16_t* name, void* value)
{
    if (!name || !*name) return RTERROR;
    entry* e = find(name);
    if (!e) {
        table* t = tbl();
        int n = 0;
        while (name[n]) n++;
        if (n >= 128) return RTERROR;
        if (t->count == t->cap) {
            entry* grown = (entry*)realloc(t->items, sizeof(entry) * (t->cap ? t->cap * 2 : 16));
            if (!grown) return RTERROR;
            t->items = grown; t->cap = t->cap ? t->cap * 2 : 16;
        }
        e = &t->items[t->count++];
        for (int i = 0; i <= n; i++) e->name[i] = name[i];
    }
    e->value = value;
    return RTNORM;
}

int acedGetSym(const uint16_t* name, void** value)
{
    entry* e = name ? find(name) : NULL;
    if (value) *value = e ? e->value : NULL;
    return e && e->value ? RTNORM : RTERROR;
}

/* Not AutoCAD's: empties the table (the host's Reset, for tests). */
void acedSymClear(void) { tbl()->count = 0; }

/* Not AutoCAD's: the i-th symbol of the table (the stand-in saves the session's symbols with the drawing). */
int acedSymAt(int i, const uint16_t** name, void** value)
{
    table* t = tbl();
    if (i < 0 || i >= t->count) return RTERROR;
    *name = t->items[i].name; *value = t->items[i].value;
    return RTNORM;
}
