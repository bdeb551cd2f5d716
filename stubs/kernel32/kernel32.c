/*
 * Stand-in for the three kernel32.dll calls that ccaCryptIF makes, built to
 * libkernel32.so: LoadLibrary, GetProcAddress and FreeLibrary on top of dlopen,
 * dlsym and dlclose. EvdaBex.exe.config maps kernel32.dll to it under Mono.
 */
#include <dlfcn.h>

void *LoadLibrary(const char *file_name) { return dlopen(file_name, RTLD_NOW); }
void *GetProcAddress(void *module, const char *proc_name) { return dlsym(module, proc_name); }
int FreeLibrary(void *module) { return dlclose(module) == 0; }
