/* Stand-in for the sheet scanner's native driver CyberSc.dll, which is not on these machines: a
 * plain replacement that lets ScanDemo run without the device. The sheet in the scanner is the
 * binary PBM (P4) file whose path is in CYBERSC_SHEET; paper is in while that file exists.
 * Callbacks run on the caller's thread. Error numbers: 1 no sheet, 2 unreadable sheet; types:
 * 1 full scan, 2 part scan.
 * Build: gcc -shared -fPIC -o stubs/libCyberSc.so stubs/CyberSc.c */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

typedef struct
{
    unsigned short wWid, wHei, wWidBy;
    unsigned char *pIm;
} CyberImg;

typedef void (*ScanDataCallback)(CyberImg *data);
typedef int (*ScanPartDataCallback)(CyberImg *data);
typedef void (*ErrorReportCallback)(int error, int type);

enum { CV_CAL_STOPSCAN = 0, CV_CAL_SET_RESO = 4, CV_CAL_STARTSCAN = 6, CV_CAL_SET_LIGHT = 8,
       CV_CAL_SET_DEV = 10, CV_CAL_FORCESCAN = 11, CV_CAL_PAPER = 24 };
enum { ERR_NO_SHEET = 1, ERR_UNREADABLE = 2 };
enum { TYPE_FULL = 1, TYPE_PART = 2 };

static ScanDataCallback fullImage;
static ErrorReportCallback errorReport;
static int ready;

/* Reads a header number of a PBM, skipping white space and comments; -1 when there is none. */
static int readNumber(FILE *f)
{
    int c, n;
    while ((c = fgetc(f)) == '#' || isspace(c))
        if (c == '#')
            while ((c = fgetc(f)) != '\n' && c != EOF);
    ungetc(c, f);
    return fscanf(f, "%d", &n) == 1 ? n : -1;
}

/* Reads the sheet into img, each row padded to a multiple of 4 bytes and the bits flipped so that
 * black in the sheet is index 0, black in a 1 bpp indexed bitmap. Returns 0 or an error number. */
static int readSheet(CyberImg *img)
{
    const char *path = getenv("CYBERSC_SHEET");
    FILE *f = path ? fopen(path, "rb") : NULL;
    int w, h, rowBytes, y, x, err = ERR_UNREADABLE;
    if (!f)
        return ERR_NO_SHEET;
    if (fgetc(f) == 'P' && fgetc(f) == '4' && (w = readNumber(f)) > 0 && w <= 0xFFFF
        && (h = readNumber(f)) > 0 && h <= 0xFFFF && isspace(fgetc(f)))
    {
        rowBytes = (w + 7) / 8;
        img->wWid = w;
        img->wHei = h;
        img->wWidBy = (rowBytes + 3) & ~3;
        img->pIm = calloc(h, img->wWidBy);
        for (y = 0; y < h && fread(img->pIm + y * img->wWidBy, 1, rowBytes, f) == (size_t)rowBytes; y++)
            for (x = 0; x < rowBytes; x++)
                img->pIm[y * img->wWidBy + x] ^= 0xFF;
        if (y == h)
            err = 0;
        else
            free(img->pIm);
    }
    fclose(f);
    return err;
}

static int reportError(int error, int type)
{
    if (errorReport)
        errorReport(error, type);
    return 0;
}

int ScInit(ScanDataCallback fpFinScanning, ErrorReportCallback fpError)
{
    if (!getenv("CYBERSC_SHEET"))
        return 0;
    fullImage = fpFinScanning;
    errorReport = fpError;
    return 1;
}

int ScSCalibrate(int step, int param)
{
    const char *path = getenv("CYBERSC_SHEET");
    CyberImg img;
    int err;
    switch (step)
    {
    case CV_CAL_PAPER:
        return path && access(path, F_OK) == 0;
    case CV_CAL_SET_RESO:
    case CV_CAL_SET_DEV:
    case CV_CAL_SET_LIGHT:
        return 1;
    case CV_CAL_STARTSCAN: ready = 1; return 1;
    case CV_CAL_STOPSCAN: ready = 0; return 1;
    case CV_CAL_FORCESCAN:
        if (!ready || !fullImage)
            return 0;
        if ((err = readSheet(&img)) != 0)
            return reportError(err, TYPE_FULL);
        fullImage(&img);
        free(img.pIm);
        return 1;
    }
    return 0;
}

int ScSetupPartScan(int *steps, int numSteps, ScanPartDataCallback fpPartScan)
{
    CyberImg sheet, strip;
    int i, row = 0, more = 1, err = readSheet(&sheet);
    if (err)
        return reportError(err, TYPE_PART);
    strip = sheet;
    for (i = 0; i < numSteps && row < sheet.wHei && more; i++, row += strip.wHei)
    {
        strip.wHei = steps[i] < sheet.wHei - row ? steps[i] : sheet.wHei - row;
        strip.pIm = sheet.pIm + row * sheet.wWidBy;
        more = fpPartScan(&strip);
    }
    free(sheet.pIm);
    return 1;
}

void ScRejectPaper(void)
{
    const char *path = getenv("CYBERSC_SHEET");
    if (path)
        remove(path);
}
