/*
 * Stand-in for Windows Mobile's Radio Interface Layer, ril.dll (not the phone's library):
 * RIL_Initialize, RIL_GetCellTowerInfo and RIL_Deinitialize, as GeoDataEntity calls them. The
 * serving cell comes from the setting RIL_CELLTOWER="mcc,mnc,lac,cellid"; without it
 * RIL_Initialize fails, as on a phone without a radio.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint32_t DWORD;
typedef int32_t HRESULT;
typedef void (*RILRESULTCALLBACK)(DWORD dwCode, HRESULT hrCmdID, const void *lpData, DWORD cbData, DWORD dwParam);
typedef void (*RILNOTIFYCALLBACK)(DWORD dwCode, const void *lpData, DWORD cbData, DWORD dwParam);

#define RIL_RESULT_OK 1
#define E_FAIL ((HRESULT)0x80004005)
#define RIL_PARAM_CTI_ALL 0x0003ffff

typedef struct
{
    DWORD cbSize;
    DWORD dwParams;
    DWORD dwMobileCountryCode;
    DWORD dwMobileNetworkCode;
    DWORD dwLocationAreaCode;
    DWORD dwCellID;
    DWORD dwBaseStationID;
    DWORD dwBroadcastControlChannel;
    DWORD dwRxLevel;
    DWORD dwRxLevelFull;
    DWORD dwRxLevelSub;
    DWORD dwRxQuality;
    DWORD dwRxQualityFull;
    DWORD dwRxQualitySub;
    DWORD dwIdleTimeSlot;
    DWORD dwTimingAdvance;
    DWORD dwGPRSCellID;
    DWORD dwGPRSBaseStationID;
    DWORD dwNumBCCH;
    unsigned char rgbBCCH[48];
    unsigned char rgbNMR[16];
} RILCELLTOWERINFO;

typedef struct
{
    RILRESULTCALLBACK result;
    DWORD param;
    DWORD nextCommand;
    RILCELLTOWERINFO cell;
} RIL;

HRESULT RIL_Initialize(DWORD dwIndex, RILRESULTCALLBACK pfnResult, RILNOTIFYCALLBACK pfnNotify,
                       DWORD dwNotificationClasses, DWORD dwParam, void **lphRil)
{
    unsigned int mcc, mnc, lac, cellId;
    const char *setting = getenv("RIL_CELLTOWER");
    *lphRil = NULL;
    if (setting == NULL || sscanf(setting, "%u,%u,%u,%u", &mcc, &mnc, &lac, &cellId) != 4)
        return E_FAIL;

    RIL *ril = calloc(1, sizeof(RIL));
    if (ril == NULL)
        return E_FAIL;
    ril->result = pfnResult;
    ril->param = dwParam;
    ril->cell.cbSize = sizeof(RILCELLTOWERINFO);
    ril->cell.dwParams = RIL_PARAM_CTI_ALL;
    ril->cell.dwMobileCountryCode = mcc;
    ril->cell.dwMobileNetworkCode = mnc;
    ril->cell.dwLocationAreaCode = lac;
    ril->cell.dwCellID = cellId;
    *lphRil = ril;
    return 0;
}

/* Answers at once through the result callback, with the command id it also returns. */
HRESULT RIL_GetCellTowerInfo(void *hRil)
{
    RIL *ril = (RIL *)hRil;
    if (ril == NULL)
        return E_FAIL;
    HRESULT command = (HRESULT)++ril->nextCommand;
    if (ril->result != NULL)
        ril->result(RIL_RESULT_OK, command, &ril->cell, sizeof(RILCELLTOWERINFO), ril->param);
    return command;
}

HRESULT RIL_Deinitialize(void *hRil)
{
    free(hRil);
    return 0;
}
