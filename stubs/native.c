/*
 * Stand-in for the Windows and C runtime functions that the module imports (KERNEL32, OLEAUT32,
 * the C and C++ runtime, and the natives the module held itself). One small library for Linux,
 * where none of them can be had; the build copies it under each library name that the module's
 * DllImports use. It holds only the functions that a line of the module calls.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define ERROR_NOT_ENOUGH_MEMORY 8u
#define VT_BSTR 8

static __thread unsigned int last_error;
static uintptr_t pointer_cookie;

__attribute__((constructor)) static void init_cookie(void)
{
    pointer_cookie = ((uintptr_t)getpid() << 32) ^ (uintptr_t)time(NULL) ^ (uintptr_t)&pointer_cookie;
}

/* Overlapping ranges are allowed: the copy runs backwards when the destination lies above. */
void *memmove(void *dst, const void *src, size_t count)
{
    unsigned char *d = dst;
    const unsigned char *s = src;
    if (d < s)
        while (count--)
            *d++ = *s++;
    else
        while (count--)
            d[count] = s[count];
    return dst;
}

void *new(size_t size)
{
    return malloc(size);
}

void delete(void *p, size_t size)
{
    (void)size;
    free(p);
}

void *EncodePointer(void *p)
{
    return (void *)((uintptr_t)p ^ pointer_cookie);
}

void *DecodePointer(void *p)
{
    return (void *)((uintptr_t)p ^ pointer_cookie);
}

unsigned int GetLastError(void)
{
    return last_error;
}

/* A BSTR points just past a 4-byte prefix that holds its length in bytes. */
unsigned int SysStringByteLen(const uint16_t *bstr)
{
    return bstr ? ((const uint32_t *)bstr)[-1] : 0;
}

uint16_t *SysAllocStringByteLen(const char *psz, unsigned int len)
{
    char *block = malloc(sizeof(uint32_t) + len + sizeof(uint16_t));
    if (!block)
        return NULL;
    *(uint32_t *)block = len;
    if (psz)
        memcpy(block + sizeof(uint32_t), psz, len);
    memset(block + sizeof(uint32_t) + len, 0, sizeof(uint16_t));
    return (uint16_t *)(block + sizeof(uint32_t));
}

/* A VARIANT is 24 bytes: its type at 0, its value at 8. A BSTR value is copied deep. */
int VariantCopy(void *dst, const void *src)
{
    memcpy(dst, src, 24);
    if (*(const uint16_t *)src == VT_BSTR && *(uint16_t *const *)((const char *)src + 8)) {
        uint16_t *bstr = *(uint16_t *const *)((const char *)src + 8);
        *(uint16_t **)((char *)dst + 8) = SysAllocStringByteLen((const char *)bstr, SysStringByteLen(bstr));
    }
    return 0;
}

/* No structured exceptions here: the process ends with the code, as with an unhandled one. */
void RaiseException(unsigned int code, unsigned int flags, unsigned int nargs, const uint64_t *args)
{
    (void)flags;
    (void)nargs;
    (void)args;
    _exit((int)code);
}

/*
 * A critical section is 40 bytes; its first 8 hold the recursive lock behind it, made on first
 * use. Returns the lock, or NULL with the last error set.
 */
static pthread_mutex_t *section_lock(void *section)
{
    pthread_mutex_t **slot = section;
    pthread_mutex_t *lock = __atomic_load_n(slot, __ATOMIC_ACQUIRE);
    pthread_mutex_t *none = NULL;
    pthread_mutexattr_t attr;
    if (lock)
        return lock;
    lock = malloc(sizeof *lock);
    if (!lock) {
        last_error = ERROR_NOT_ENOUGH_MEMORY;
        return NULL;
    }
    pthread_mutexattr_init(&attr);
    pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(lock, &attr);
    pthread_mutexattr_destroy(&attr);
    if (__atomic_compare_exchange_n(slot, &none, lock, 0, __ATOMIC_ACQ_REL, __ATOMIC_ACQUIRE))
        return lock;
    pthread_mutex_destroy(lock);
    free(lock);
    return none;
}

int EnterCriticalSectionChecked(void *section, unsigned int spin, unsigned int flags)
{
    pthread_mutex_t *lock = section_lock(section);
    (void)spin;
    (void)flags;
    if (!lock)
        return 0;
    if (pthread_mutex_lock(lock) != 0) {
        last_error = ERROR_NOT_ENOUGH_MEMORY;
        return 0;
    }
    return 1;
}

void DeleteCriticalSection(void *section)
{
    pthread_mutex_t **slot = section;
    if (!*slot)
        return;
    pthread_mutex_destroy(*slot);
    free(*slot);
    *slot = NULL;
}

/* The 9-int tm, from tm_sec to tm_isdst. */
int _localtime64_s(int *tm_out, const int64_t *time_in)
{
    struct tm local;
    time_t t;
    if (!tm_out || !time_in)
        return EINVAL;
    t = (time_t)*time_in;
    if (!localtime_r(&t, &local))
        return EINVAL;
    tm_out[0] = local.tm_sec;
    tm_out[1] = local.tm_min;
    tm_out[2] = local.tm_hour;
    tm_out[3] = local.tm_mday;
    tm_out[4] = local.tm_mon;
    tm_out[5] = local.tm_year;
    tm_out[6] = local.tm_wday;
    tm_out[7] = local.tm_yday;
    tm_out[8] = local.tm_isdst;
    return 0;
}

void _cexit(void)
{
    fflush(NULL);
}

/* An exception_ptr is 16 bytes: the exception object, then its reference count block. */
typedef struct {
    void *object;
    long *refs;
} exception_ptr;

void __ExceptionPtrCopy(exception_ptr *dst, const exception_ptr *src)
{
    *dst = *src;
    if (dst->refs)
        __atomic_add_fetch(dst->refs, 1, __ATOMIC_ACQ_REL);
}

void __ExceptionPtrDestroy(exception_ptr *p)
{
    if (p->refs && __atomic_sub_fetch(p->refs, 1, __ATOMIC_ACQ_REL) == 0) {
        free(p->object);
        free(p->refs);
    }
    p->object = NULL;
    p->refs = NULL;
}

/* The COM module's lock is a critical section at its start. */
void *CreateComModule(void *module)
{
    section_lock(module);
    return module;
}

void DestroyComModule(void *module)
{
    DeleteCriticalSection(module);
}
