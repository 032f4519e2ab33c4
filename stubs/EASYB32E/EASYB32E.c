/* Stellvertreter für die Bus-Bibliothek EASYB32E.DLL des Busherstellers: ein simulierter Sensorbus an COM1. */

/*
 * Geladen wird sie von den Plug-ins 002 (EASYBus) und 006 (PelmeLia) über
 * LoadLibrary("EASYB32E.DLL") (siehe stubs/kernel32). Sie bietet genau die Funktionen, die
 * die Plug-ins mit GetProcAddress holen.
 *
 * Am Bus hängen zwei Gerätefamilien. Welche antwortet, hängt vom Pegelwandler ab, mit dem
 * EBOpenCom den Port öffnet:
 *   - Pegelwandler 8 (GRS 3000/3100/3105/3110): GALRERIO-Geräte (Plug-in 006). Ein Gerät
 *     belegt einen Zehnerblock ab 1, 11, 21 ...; Kanal n liegt auf Basisadresse + n - 1.
 *     Alle Kanäle eines Geräts haben dieselbe Seriennummer (oberes Halbbyte 3 oder 4,
 *     Firmware in den unteren 16 Bit >= 0x1300).
 *   - jeder andere Pegelwandler (EB 2000, EB 3000, EBW ...): EASYBus-Module (Plug-in 002),
 *     lückenlos ab Adresse 1, jeder Kanal mit eigener Adresse und eigener Seriennummer
 *     (Basis + Kanalindex, oberes Halbbyte 0). Seriennummern mit den Bits 0x09000000 sind
 *     Schaltmodule.
 * Alle Seriennummern haben nur die Hex-Ziffern 0-9.
 *
 * Jeder aufrufende Thread hat seine eigene Verbindung (offen, Gerätefamilie); so können beide
 * Plug-ins im selben Prozess den Bus gleichzeitig benutzen. Einstellungen der Geräte
 * (Alarmgrenzen, Alarmverzögerung, Schaltausgänge) gelten für alle Threads und bleiben
 * erhalten, solange der Prozess läuft (die Bibliothek wird mit -z nodelete gebaut).
 *
 * Messwerte werden aus der Uhrzeit berechnet: Mittelwert + Amplitude * sin(2 pi t / Periode + Phase),
 * auf die Nachkommastellen der Anzeige gerundet.
 */

#include <math.h>
#include <pthread.h>
#include <stddef.h>
#include <string.h>
#include <time.h>

#ifndef M_PI
#define M_PI 3.14159265358979323846
#endif

/* ---- Festwerte ---------------------------------------------------------------------- */

#define SIMULIERTER_PORT 1          /* COM1 */
#define PEGELWANDLER_GRS 8          /* GRS 3000/3100/3105/3110: GALRERIO */
#define PROGRAMMKENNUNG  2000       /* Antwort des Pegelwandlers (Adresse 254) */

/* Fehlercodes wie in den Plug-ins */
#define OK                   0
#define FEHLER_NICHT_BEREIT  (-10)  /* serielle Schnittstelle nicht bereit / nicht offen */
#define FEHLER_SCHWEIGT      (-23)  /* kein Modul unter dieser Adresse */
#define FEHLER_K06           (-38)  /* Funktion nicht unterstützt */

/* Funktionscodes (EASYBus_Funktion) */
#define ANZEIGEWERT_LESEN           0
#define ANZEIGEWERT_SETZEN          1   /* bei EBTransmitString: String lesen */
#define SYSTEMSTATUS_LESEN          3
#define SERIENNUMMER_LESEN         12
#define ADRESSE_LESEN              14
#define ALARM_MIN_LESEN            22
#define ALARM_MAX_LESEN            23
#define ALARM_VERZOEGERUNG_LESEN   24
#define ALARM_MIN_SETZEN          102
#define ALARM_MAX_SETZEN          103
#define ALARM_VERZOEGERUNG_SETZEN 104
#define MESSBEREICH_MIN_LESEN     176
#define MESSBEREICH_MAX_LESEN     177
#define MESSBEREICH_EINHEIT_LESEN 178
#define MESSBEREICH_MESSART_LESEN 180
#define ANZEIGE_MESSART_LESEN     199
#define ANZEIGEBEREICH_MIN_LESEN  200
#define ANZEIGEBEREICH_MAX_LESEN  201
#define ANZEIGE_EINHEIT_LESEN     202
#define ANZAHL_DER_KANAELE_LESEN  208
#define LOGGER_ZUSTAND_LESEN      229
#define RUECKSETZEN               240
#define SENSORMODUL_NEUSTART      241
#define PROGRAMMKENNUNG_LESEN     254

/* Messarten und Einheiten wie Lokalisierung.Messarten._enum / Lokalisierung.Einheiten._enum */
#define MESSART_UNBEKANNT            0
#define MESSART_TEMPERATUR           1
#define MESSART_RELATIVE_FEUCHTE     2
#define MESSART_DRUCK                4
#define MESSART_STROEMUNG            5
#define EINHEIT_UNBEKANNT            0
#define EINHEIT_GRAD_CELSIUS         1
#define EINHEIT_PROZENT_RF          10
#define EINHEIT_HEKTOPASCAL         23
#define EINHEIT_METER_PRO_SEKUNDE   50

/* Systemstatus-Bits wie Lokalisierung.SystemStatus */
#define STATUS_UEBER_MAX_ALARM  0x01
#define STATUS_UNTER_MIN_ALARM  0x02

/* Gerätefamilien */
#define EASYBUS  0
#define GALRERIO 1

/* Eigenschaften eines Kanals */
#define HAT_ALARM        0x01   /* Alarmgrenzen und -verzögerung */
#define HAT_MESSBEREICH  0x02   /* Messbereich (176..180) */
#define HAT_ANZEIGEMIN   0x04   /* Anzeigebereich-Minimum (200) */
#define IST_LOGGER       0x08   /* LoggerZustandLesen */
#define IST_SCHALTER     0x10   /* Anzeigewert = Bitmaske der Schaltausgänge, AnzeigewertSetzen erlaubt */

/* ---- Gerätedefinitionen ------------------------------------------------------------- */

typedef struct
{
    int familie;
    short adresse;
    int seriennummer;       /* Antwort auf SerienNummerLesen unter dieser Adresse */
    short kanalIndex;       /* 0 = Basiskanal des Geräts */
    short kanalAnzahl;      /* Kanäle des Geräts (je eine Adresse) */
    short ausgaenge;        /* Schaltausgänge an dieser einen Adresse, sonst 0 */
    const char *typ;        /* GetType */
    const char *name;       /* EBTransmitString, höchstens 17 Zeichen, nur ASCII */
    int messart, einheit, eigenschaften;
    short dezimalstellen;
    double anzeigeMin, anzeigeMax, messMin, messMax;
    double mittel, amplitude, periode, phase;   /* Messwert aus der Uhrzeit */
    /* Zustand, vom Bus aus änderbar */
    double alarmMin, alarmMax;
    int alarmVerzoegerung;  /* Sekunden */
    int schaltMaske;
} Kanal;

static Kanal kanaele[] = {
    /* EASYBus: Klimamodul mit 2 Kanälen (Adressen 1 und 2) */
    { EASYBUS, 1, 0x01241310, 0, 2, 0, "EASYBus Klima 2K", "Temperatur",
      MESSART_TEMPERATUR, EINHEIT_GRAD_CELSIUS, HAT_ALARM | HAT_MESSBEREICH | HAT_ANZEIGEMIN, 1,
      -20.0, 60.0, -40.0, 80.0,   21.5, 7.5, 600.0, 0.0,   15.0, 28.0, 30, 0 },
    { EASYBUS, 2, 0x01241311, 1, 2, 0, "EASYBus Klima 2K", "Feuchte",
      MESSART_RELATIVE_FEUCHTE, EINHEIT_PROZENT_RF, HAT_ALARM | HAT_MESSBEREICH | HAT_ANZEIGEMIN, 1,
      0.0, 100.0, 0.0, 100.0,   45.0, 15.0, 900.0, 1.0,   20.0, 70.0, 60, 0 },
    /* EASYBus: Schaltmodul mit 4 Ausgängen (Adresse 3) */
    { EASYBUS, 3, 0x09300001, 0, 1, 4, "EASYBus Schalt 4A", "Schaltausgaenge",
      MESSART_UNBEKANNT, EINHEIT_UNBEKANNT, HAT_ANZEIGEMIN | IST_SCHALTER, 0,
      0.0, 15.0, 0.0, 0.0,   0.0, 0.0, 1.0, 0.0,   0.0, 0.0, 0, 0 },
    /* EASYBus: Strömungsmodul (Adresse 4), Logger, ohne Alarm und ohne Anzeigebereich-Minimum */
    { EASYBUS, 4, 0x01251400, 0, 1, 0, "EASYBus Stroemung", "Luftstrom",
      MESSART_STROEMUNG, EINHEIT_METER_PRO_SEKUNDE, HAT_MESSBEREICH | IST_LOGGER, 1,
      0.0, 20.0, 0.0, 40.0,   4.0, 3.0, 1200.0, 2.0,   0.0, 0.0, 0, 0 },

    /* GALRERIO: Klimagerät mit 2 Kanälen (Block 1: Adressen 1 und 2) */
    { GALRERIO, 1, 0x31241310, 0, 2, 0, "GALRERIO Klima 2K", "Temperatur",
      MESSART_TEMPERATUR, EINHEIT_GRAD_CELSIUS, HAT_ALARM | HAT_MESSBEREICH | HAT_ANZEIGEMIN, 1,
      -20.0, 60.0, -40.0, 80.0,   20.0, 6.0, 480.0, 0.5,   15.0, 25.0, 30, 0 },
    { GALRERIO, 2, 0x31241310, 1, 2, 0, "GALRERIO Klima 2K", "Feuchte",
      MESSART_RELATIVE_FEUCHTE, EINHEIT_PROZENT_RF, HAT_ALARM | HAT_MESSBEREICH | HAT_ANZEIGEMIN, 1,
      0.0, 100.0, 0.0, 100.0,   50.0, 12.0, 720.0, 1.5,   25.0, 75.0, 60, 0 },
    /* GALRERIO: Druckgerät mit Alarmausgang (Block 11: Adressen 11 und 12), Logger, ohne Alarmgrenzen */
    { GALRERIO, 11, 0x41251400, 0, 2, 0, "GALRERIO Druck A1", "Luftdruck",
      MESSART_DRUCK, EINHEIT_HEKTOPASCAL, HAT_MESSBEREICH | HAT_ANZEIGEMIN | IST_LOGGER, 1,
      800.0, 1200.0, 0.0, 2000.0,   1013.2, 8.0, 1500.0, 2.5,   0.0, 0.0, 0, 0 },
    { GALRERIO, 12, 0x41251400, 1, 2, 0, "GALRERIO Druck A1", "Alarmausgang",
      MESSART_UNBEKANNT, EINHEIT_UNBEKANNT, HAT_ANZEIGEMIN | IST_SCHALTER, 0,
      0.0, 15.0, 0.0, 0.0,   0.0, 0.0, 1.0, 0.0,   0.0, 0.0, 0, 0 },
};

#define KANAL_ANZAHL ((int)(sizeof kanaele / sizeof kanaele[0]))

/* ---- Zustand ------------------------------------------------------------------------ */

static pthread_mutex_t sperre = PTHREAD_MUTEX_INITIALIZER;
static int zusatzVerzoegerung;              /* SetAdditionalDelay, nur gemerkt */

static __thread int portOffen;              /* Verbindung des aufrufenden Threads */
static __thread int familieDesPorts;

static double jetzt(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return (double)ts.tv_sec + ts.tv_nsec / 1e9;
}

static double runden(double wert, short dezimalstellen)
{
    double faktor = pow(10.0, dezimalstellen);
    return round(wert * faktor) / faktor;
}

static double messwert(const Kanal *k)
{
    if (k->eigenschaften & IST_SCHALTER)
        return k->schaltMaske;
    double wert = k->mittel + k->amplitude * sin(2.0 * M_PI * jetzt() / k->periode + k->phase);
    return runden(wert, k->dezimalstellen);
}

static int systemstatus(const Kanal *k)
{
    int status = 0;
    if (k->eigenschaften & HAT_ALARM)
    {
        double wert = messwert(k);
        if (wert > k->alarmMax)
            status |= STATUS_UEBER_MAX_ALARM;
        if (wert < k->alarmMin)
            status |= STATUS_UNTER_MIN_ALARM;
    }
    return status;
}

static Kanal *kanalUnterAdresse(int familie, int adresse)
{
    for (int i = 0; i < KANAL_ANZAHL; i++)
        if (kanaele[i].familie == familie && kanaele[i].adresse == adresse)
            return &kanaele[i];
    return NULL;
}

static Kanal *kanalMitSeriennummer(int familie, int seriennummer)
{
    for (int i = 0; i < KANAL_ANZAHL; i++)
        if (kanaele[i].familie == familie && kanaele[i].seriennummer == seriennummer)
            return &kanaele[i];
    return NULL;
}

/* ---- Antworten eines Kanals --------------------------------------------------------- */

static short kanalAntwort(Kanal *k, short code, short *prioritaet, double *fliess, int *ganz)
{
    /* Die Priorität meldet, ob der Kanal einen Status (Alarm) hat. */
    *prioritaet = systemstatus(k) != 0;

    switch (code)
    {
    case ANZEIGEWERT_LESEN:
        *fliess = messwert(k);
        *ganz = k->dezimalstellen;
        return OK;
    case ANZEIGEWERT_SETZEN:
        if (!(k->eigenschaften & IST_SCHALTER))
            return FEHLER_K06;
        k->schaltMaske = (int)lround(*fliess) & (int)k->anzeigeMax;
        return OK;
    case SYSTEMSTATUS_LESEN:
        *ganz = systemstatus(k);
        return OK;
    case SERIENNUMMER_LESEN:
        *ganz = k->seriennummer;
        return OK;
    case ANZAHL_DER_KANAELE_LESEN:
        /* Mehrere Ausgänge an einer Adresse: Anzahl - 1. Basiskanal: Anzahl der Kanäle.
           Weitere Kanäle: -Kanalindex (so viele Kanäle liegen vor diesem). */
        if (k->ausgaenge > 0)
            *ganz = k->ausgaenge - 1;
        else if (k->kanalIndex == 0)
            *ganz = k->kanalAnzahl;
        else
            *ganz = -k->kanalIndex;
        return OK;
    case ANZEIGE_MESSART_LESEN:
        *ganz = k->messart;
        return OK;
    case ANZEIGE_EINHEIT_LESEN:
        *ganz = k->einheit;
        return OK;
    case ANZEIGEBEREICH_MAX_LESEN:
        *fliess = k->anzeigeMax;
        *ganz = k->dezimalstellen;
        return OK;
    case ANZEIGEBEREICH_MIN_LESEN:
        if (!(k->eigenschaften & HAT_ANZEIGEMIN))
            return FEHLER_K06;
        *fliess = k->anzeigeMin;
        *ganz = k->dezimalstellen;
        return OK;
    case MESSBEREICH_MIN_LESEN:
    case MESSBEREICH_MAX_LESEN:
    case MESSBEREICH_EINHEIT_LESEN:
    case MESSBEREICH_MESSART_LESEN:
        if (!(k->eigenschaften & HAT_MESSBEREICH))
            return FEHLER_K06;
        if (code == MESSBEREICH_MIN_LESEN || code == MESSBEREICH_MAX_LESEN)
        {
            *fliess = code == MESSBEREICH_MIN_LESEN ? k->messMin : k->messMax;
            *ganz = k->dezimalstellen;
        }
        else
            *ganz = code == MESSBEREICH_EINHEIT_LESEN ? k->einheit : k->messart;
        return OK;
    case ALARM_MIN_LESEN:
    case ALARM_MAX_LESEN:
    case ALARM_VERZOEGERUNG_LESEN:
    case ALARM_MIN_SETZEN:
    case ALARM_MAX_SETZEN:
    case ALARM_VERZOEGERUNG_SETZEN:
        if (!(k->eigenschaften & HAT_ALARM))
            return FEHLER_K06;
        if (code == ALARM_MIN_SETZEN)
            k->alarmMin = runden(*fliess, k->dezimalstellen);
        else if (code == ALARM_MAX_SETZEN)
            k->alarmMax = runden(*fliess, k->dezimalstellen);
        else if (code == ALARM_VERZOEGERUNG_SETZEN)
            k->alarmVerzoegerung = *ganz;
        else if (code == ALARM_VERZOEGERUNG_LESEN)
            *ganz = k->alarmVerzoegerung;
        else
        {
            *fliess = code == ALARM_MIN_LESEN ? k->alarmMin : k->alarmMax;
            *ganz = k->dezimalstellen;
        }
        return OK;
    case LOGGER_ZUSTAND_LESEN:
        if (!(k->eigenschaften & IST_LOGGER))
            return FEHLER_K06;
        *ganz = 0;  /* Logger steht */
        return OK;
    case RUECKSETZEN:
    case SENSORMODUL_NEUSTART:
        return OK;
    default:        /* auch 2000 (Bezeichner) und 2001 (GeräteTyp) */
        return FEHLER_K06;
    }
}

/* ---- Exportierte Funktionen --------------------------------------------------------- */

/* Nur COM1 lässt sich öffnen; der Pegelwandler wählt die Gerätefamilie. */
short EBOpenCom(short comPortNummer, short baudRate, short pegelwandler)
{
    (void)baudRate;
    if (comPortNummer != SIMULIERTER_PORT || pegelwandler < 0)
        return FEHLER_NICHT_BEREIT;
    portOffen = 1;
    familieDesPorts = pegelwandler == PEGELWANDLER_GRS ? GALRERIO : EASYBUS;
    return OK;
}

/* Schließen geht immer, auch wenn der Port nicht offen ist. */
short EBCloseCom(void)
{
    portOffen = 0;
    return OK;
}

int SetAdditionalDelay(int zusatz)
{
    pthread_mutex_lock(&sperre);
    zusatzVerzoegerung = zusatz;
    pthread_mutex_unlock(&sperre);
    return OK;
}

int GetAdditionalDelay(void)
{
    pthread_mutex_lock(&sperre);
    int zusatz = zusatzVerzoegerung;
    pthread_mutex_unlock(&sperre);
    return zusatz;
}

/*
 * Adressen: 1..239 Module; 255 Rundruf (Rücksetzen, Neustart, AdresseLesen mit der
 * Seriennummer in *ganz); 254 der Pegelwandler (ProgrammkennungLesen). Werte über 255
 * ((Kanal << 8) | 252, nur beim EB 3000), Adresse 0 und alle freien Adressen schweigen (-23).
 */
short EBTransmit(short adresse, short code, short *prioritaet, double *fliess, int *ganz)
{
    short ersatzPrioritaet = 0;
    double ersatzFliess = 0;
    int ersatzGanz = 0;
    if (prioritaet == NULL) prioritaet = &ersatzPrioritaet;
    if (fliess == NULL) fliess = &ersatzFliess;
    if (ganz == NULL) ganz = &ersatzGanz;

    if (!portOffen)
        return FEHLER_NICHT_BEREIT;

    short ergebnis;
    pthread_mutex_lock(&sperre);
    if (adresse == 255)
    {
        if (code == RUECKSETZEN || code == SENSORMODUL_NEUSTART)
            ergebnis = OK;
        else if (code == ADRESSE_LESEN)
        {
            Kanal *k = kanalMitSeriennummer(familieDesPorts, *ganz);
            ergebnis = k ? OK : FEHLER_SCHWEIGT;
            if (k)
                *ganz = k->adresse;
        }
        else
            ergebnis = FEHLER_K06;
    }
    else if (adresse == 254 && code == PROGRAMMKENNUNG_LESEN)
    {
        *ganz = PROGRAMMKENNUNG;
        ergebnis = OK;
    }
    else
    {
        Kanal *k = (adresse >= 1 && adresse <= 239) ? kanalUnterAdresse(familieDesPorts, adresse) : NULL;
        ergebnis = k ? kanalAntwort(k, code, prioritaet, fliess, ganz) : FEHLER_SCHWEIGT;
    }
    pthread_mutex_unlock(&sperre);
    return ergebnis;
}

/* Code 1 liest den Namen des Kanals; die Länge kommt nach *laenge und ist auch die Rückgabe. */
short EBTransmitString(short adresse, short code, short *prioritaet, unsigned char *text, short *laenge)
{
    if (!portOffen)
        return FEHLER_NICHT_BEREIT;
    if (text == NULL || laenge == NULL)
        return FEHLER_K06;

    short ergebnis;
    pthread_mutex_lock(&sperre);
    Kanal *k = (adresse >= 1 && adresse <= 239) ? kanalUnterAdresse(familieDesPorts, adresse) : NULL;
    if (k == NULL)
        ergebnis = FEHLER_SCHWEIGT;
    else if (code != ANZEIGEWERT_SETZEN)
        ergebnis = FEHLER_K06;
    else
    {
        short n = (short)strlen(k->name);
        memcpy(text, k->name, (size_t)n + 1);
        *laenge = n;
        if (prioritaet != NULL)
            *prioritaet = systemstatus(k) != 0;
        ergebnis = n;
    }
    pthread_mutex_unlock(&sperre);
    return ergebnis;
}

/* Gerätetyp zur Seriennummer (beide Familien); Rückgabe die Länge des Textes. */
short GetType(int seriennummer, unsigned char *typText)
{
    for (int i = 0; i < KANAL_ANZAHL; i++)
        if (kanaele[i].seriennummer == seriennummer)
        {
            short n = (short)strlen(kanaele[i].typ);
            if (typText != NULL)
                memcpy(typText, kanaele[i].typ, (size_t)n + 1);
            return n;
        }
    return FEHLER_SCHWEIGT;
}

/* Alle Busteilnehmer haben schon eine Adresse; Sysinit zählt die Teilnehmer der Familie. */
short EBSysinit(short platzHalter)
{
    (void)platzHalter;
    if (!portOffen)
        return FEHLER_NICHT_BEREIT;
    short anzahl = 0;
    for (int i = 0; i < KANAL_ANZAHL; i++)
        if (kanaele[i].familie == familieDesPorts)
            anzahl++;
    return anzahl;
}

/* Seriennummer des Teilnehmers Nummer index (0 .. Anzahl - 1, wie 002 es aufruft), sonst 0. */
int EBReadID(short index)
{
    if (!portOffen)
        return 0;
    for (int i = 0; i < KANAL_ANZAHL; i++)
        if (kanaele[i].familie == familieDesPorts && index-- == 0)
            return kanaele[i].seriennummer;
    return 0;
}
