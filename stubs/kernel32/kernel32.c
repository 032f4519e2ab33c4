/* Stellvertreter für kernel32.dll: LoadLibrary, GetProcAddress und FreeLibrary über dlopen, dlsym und dlclose. */

/*
 * Die Plug-ins 002 (EASYBus) und 006 (PelmeLia) laden die Bus-Bibliothek mit
 * LoadLibrary("EASYB32E.DLL"). Unter Mono leitet eine dllmap in ihrer Assembly-Konfiguration
 * "kernel32.dll" auf diese Datei um.
 *
 * Suchregel von LoadLibrary:
 *   NAME = Dateiname ohne Pfad und ohne Endung ".dll" (Groß-/Kleinschreibung egal),
 *   aus "EASYB32E.DLL" wird also "EASYB32E".
 *   1. Im Ordner dieser Bibliothek eine Datei "libNAME.so" oder "NAME.so";
 *      die Groß-/Kleinschreibung des Dateinamens ist dabei egal.
 *   2. Sonst dlopen("libNAME.so") und dlopen(Originalname) über den üblichen Suchpfad
 *      (LD_LIBRARY_PATH usw.).
 * Wie unter Windows liefert ein zweites Laden derselben Datei denselben Zeiger und erhöht
 * nur den Zähler; FreeLibrary zählt wieder herunter.
 */

#define _GNU_SOURCE
#include <dlfcn.h>
#include <dirent.h>
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* Ordner, in dem diese Bibliothek liegt (ohne abschließenden Schrägstrich). */
static int eigenerOrdner(char *ordner, size_t groesse)
{
    Dl_info info;
    if (!dladdr((void *)eigenerOrdner, &info) || info.dli_fname == NULL)
        return 0;
    const char *schraeg = strrchr(info.dli_fname, '/');
    if (schraeg == NULL)
        return 0;
    size_t laenge = (size_t)(schraeg - info.dli_fname);
    if (laenge + 1 > groesse)
        return 0;
    memcpy(ordner, info.dli_fname, laenge);
    ordner[laenge] = '\0';
    return 1;
}

/* Sucht im Ordner eine Datei "libNAME.so" oder "NAME.so" ohne Rücksicht auf die Schreibweise. */
static void *imOrdnerLaden(const char *ordner, const char *name)
{
    char mitLib[NAME_MAX + 8], ohneLib[NAME_MAX + 8], pfad[PATH_MAX + NAME_MAX + 2];
    snprintf(mitLib, sizeof mitLib, "lib%s.so", name);
    snprintf(ohneLib, sizeof ohneLib, "%s.so", name);

    DIR *verzeichnis = opendir(ordner);
    if (verzeichnis == NULL)
        return NULL;
    void *handle = NULL;
    struct dirent *eintrag;
    while (handle == NULL && (eintrag = readdir(verzeichnis)) != NULL)
    {
        if (strcasecmp(eintrag->d_name, mitLib) == 0 || strcasecmp(eintrag->d_name, ohneLib) == 0)
        {
            snprintf(pfad, sizeof pfad, "%s/%s", ordner, eintrag->d_name);
            handle = dlopen(pfad, RTLD_NOW);
        }
    }
    closedir(verzeichnis);
    return handle;
}

void *LoadLibrary(const char *dateiName)
{
    if (dateiName == NULL || *dateiName == '\0')
    {
        errno = EINVAL;
        return NULL;
    }

    /* Pfad abtrennen (Windows- und Unix-Trenner) und ".dll" entfernen. */
    const char *basis = dateiName;
    for (const char *p = dateiName; *p; p++)
        if (*p == '/' || *p == '\\')
            basis = p + 1;
    char name[NAME_MAX + 1];
    snprintf(name, sizeof name, "%s", basis);
    size_t laenge = strlen(name);
    if (laenge > 4 && strcasecmp(name + laenge - 4, ".dll") == 0)
        name[laenge - 4] = '\0';

    void *handle = NULL;
    char ordner[PATH_MAX];
    if (eigenerOrdner(ordner, sizeof ordner))
        handle = imOrdnerLaden(ordner, name);
    if (handle == NULL)
    {
        char mitLib[NAME_MAX + 8];
        snprintf(mitLib, sizeof mitLib, "lib%s.so", name);
        handle = dlopen(mitLib, RTLD_NOW);
    }
    if (handle == NULL)
        handle = dlopen(dateiName, RTLD_NOW);
    if (handle == NULL)
        errno = ENOENT;
    return handle;
}

void *GetProcAddress(void *modul, const char *funktionsName)
{
    if (modul == NULL || funktionsName == NULL)
    {
        errno = EINVAL;
        return NULL;
    }
    void *adresse = dlsym(modul, funktionsName);
    if (adresse == NULL)
        errno = ENOENT;
    return adresse;
}

/* Rückgabe wie das Windows-BOOL: ungleich 0 = Erfolg. */
int FreeLibrary(void *modul)
{
    if (modul == NULL)
    {
        errno = EINVAL;
        return 0;
    }
    return dlclose(modul) == 0;
}
