/*
 * Stand-in for the vendor's native library ExportedAcquisitions.dll, which cannot be had here.
 * It holds only the entry points that MassSpectrometerClassLibrary calls, written from those
 * callers: the text conversions of MSDefinitions and the method editor client of
 * MethodEditorClientAccessor. Mono loads it through the dllmap in
 * MassSpectrometerClassLibrary.dll.config, which maps each mangled entry point to a function here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define COUNT(table) ((int)(sizeof(table) / sizeof((table)[0])))

static const char *const ION_MODES[] = {
    "ES", "API", "LDI", "EI", "FI", "CI", "FAB", "TSP", "ICP", "FD", "APPI"
};
static const char *const POLARITIES[] = { "Negative", "Positive" };
static const char *const DATA_FORMATS[] = {
    "CENTROID", "CONTINUUM", "MCA", "ANALOG", "LONG_CONTINUUM"
};
static const char *const SIR_MODE_TYPES[] = { "PEAK_TOP", "PEAK_PROFILE" };
static const char *const FUNCTION_TYPES[] = {
    "BASE_FUNCTION", "TOF_MS_FUNCTION", "MALDI_FUNCTION", "MAGNET_SCAN_FUNCTION",
    "VOLTAGE_SCAN_FUNCTION", "VOLTAGE_SIR_FUNCTION", "MAGNET_SIR_FUNCTION", "B_E_FUNCTION",
    "B2_E_FUNCTION", "CONSTANT_NEUTRAL_LOSS_FUNCTION", "MRM_FUNCTION", "MIKES_FUNCTION",
    "OA_TOF_MS_FUNCTION", "OA_TOF_MSMS_FUNCTION", "OA_TOF_SURVEY_FUNCTION",
    "PEAK_MATCHING_FUNCTION", "AUTOSPEC_TUNING_FUNCTION", "TOF_MSMS_FUNCTION",
    "TOF_PARENT_FUNCTION", "TOF_SURVEY_FUNCTION", "TOF_CALIBRATE_FUNCTION",
    "SIR_CALIBRATION_FUNCTION", "TOF_MANUAL_SURVEY_FUNCTION", "RESOLUTION_CHECK_FUNCTION",
    "QUAD_SIR_FUNCTION", "QUAD_MRM_FUNCTION", "QUAD_MS_SCANNING_FUNCTION",
    "QUAD_MS2_SCANNING_FUNCTION", "QUAD_PARENT_FUNCTION", "QUAD_DAUGHTER_FUNCTION",
    "QUAD_NEUTRAL_LOSS_FUNCTION", "QUAD_NEUTRAL_GAIN_FUNCTION", "QUAD_MS_STATIC_CAL_FUNCTION",
    "QUAD_MS2_STATIC_CAL_FUNCTION", "MALDI_LMC_FUNCTION", "QUAD_AUTOTUNE_FUNCTION",
    "QUAD_SURVEY_FUNCTION", "QUATTROELITE_MS_FUNCTION", "RELAY_TUNING_FUNCTION",
    "QTOF3_MS_FUNCTION", "ISOPROBE_TUNING_FUNCTION", "ISOPROBE_ANALYSIS_FUNCTION",
    "ISOPROBE_SCAN_FUNCTION", "TOF_AUTO_MSMS_FUNCTION", "MALDI_TOF_MS_FUNCTION",
    "MALDI_TOF_MSMS_SWITCHING_FUNCTION", "MALDI_SURVEY_FUNCTION", "MALDI_MS_SCANNING_FUNCTION",
    "MALDI_TOF_AUTO_MSMS_FUNCTION", "QUAD_SET_UP_FUNCTION", "ION_COUNTING_FUNCTION",
    "MALDI_TOF_MSMS_FUNCTION", "MALDI_LCMP_FUNCTION", "MALDI_LCMP_SPOTTING_FUNCTION",
    "MALDI_PSD_FUNCTION", "AUTOSPEC_NRMS_FUNCTION", "AUTOSPEC_MRM_QUAD_FUNCTION",
    "AUTOSPEC_PRECURSOR_QUAD_FUNCTION", "AUTOSPEC_PRODUCT_QUAD_FUNCTION",
    "AUTOSPEC_MASS_LOSS_QUAD_FUNCTION", "TOF_PRECURSOR_FUNCTION", "TOF_EXPRESSION_FUNCTION",
    "PID_PRODUCT_FUNCTION", "PID_NEUTRAL_FUNCTION", "QUAD_MS1_SCANNING_FUNCTION"
};

/* Text for a value, allocated with malloc for the caller to free; NULL outside the table. */
static char *copy_of(const char *const *table, int count, int value)
{
    return value >= 0 && value < count ? strdup(table[value]) : NULL;
}

static int index_of(const char *const *table, int count, const char *text)
{
    for (int i = 0; text != NULL && i < count; i++)
    {
        if (strcmp(table[i], text) == 0)
        {
            return i;
        }
    }
    return -1;
}

/* Sets *value and returns 1 where the text is in the table; else returns 0 and leaves it. */
static int lookup(const char *const *table, int count, const char *text, int *value)
{
    int found = index_of(table, count, text);
    if (found < 0)
    {
        return 0;
    }
    *value = found;
    return 1;
}

char *ConvertDataFormatToString(int value) { return copy_of(DATA_FORMATS, COUNT(DATA_FORMATS), value); }
char *ConvertFunctionTypeToString(int value) { return copy_of(FUNCTION_TYPES, COUNT(FUNCTION_TYPES), value); }
char *ConvertSIRModeTypeToString(int value) { return copy_of(SIR_MODE_TYPES, COUNT(SIR_MODE_TYPES), value); }
char *ConvertIonModeToString(int value) { return copy_of(ION_MODES, COUNT(ION_MODES), value); }
char *ConvertPolarityToString(int value) { return copy_of(POLARITIES, COUNT(POLARITIES), value); }

/*
 * The ion mode's text followed by + for positive or - for negative, as in ES+ or APPI-. The third
 * parameter, a bool whose use the callers don't show, is taken and not used.
 */
char *ConvertIonModePolarityToString(int ionMode, int polarity, _Bool option)
{
    char *text;
    if (ionMode < 0 || ionMode >= COUNT(ION_MODES) || polarity < 0 || polarity >= COUNT(POLARITIES))
    {
        return NULL;
    }
    text = malloc(strlen(ION_MODES[ionMode]) + 2);
    if (text != NULL)
    {
        sprintf(text, "%s%c", ION_MODES[ionMode], polarity ? '+' : '-');
    }
    return text;
}

int ConvertStringToDataFormat(const char *text, int *value) { return lookup(DATA_FORMATS, COUNT(DATA_FORMATS), text, value); }
int ConvertStringToFunctionType(const char *text, int *value) { return lookup(FUNCTION_TYPES, COUNT(FUNCTION_TYPES), text, value); }
int ConvertStringToSIRModeType(const char *text, int *value) { return lookup(SIR_MODE_TYPES, COUNT(SIR_MODE_TYPES), text, value); }
int ConvertStringToIonMode(const char *text, int *value) { return lookup(ION_MODES, COUNT(ION_MODES), text, value); }
int ConvertStringToPolarity(const char *text, int *value) { return lookup(POLARITIES, COUNT(POLARITIES), text, value); }

int ConvertStringToIonModePolarity(const char *text, int *ionMode, int *polarity)
{
    char mode[8];
    size_t length = text != NULL ? strlen(text) : 0;
    int found;
    if (length < 2 || length > sizeof mode || (text[length - 1] != '+' && text[length - 1] != '-'))
    {
        return 0;
    }
    memcpy(mode, text, length - 1);
    mode[length - 1] = '\0';
    found = index_of(ION_MODES, COUNT(ION_MODES), mode);
    if (found < 0)
    {
        return 0;
    }
    *ionMode = found;
    *polarity = text[length - 1] == '+';
    return 1;
}

/* The method editor client keeps the instrument type that names its profile section. */
typedef struct
{
    int instrumentType;
} MethodEditorClient;

void *CreateInstance(int instrumentType)
{
    MethodEditorClient *client = malloc(sizeof *client);
    if (client != NULL)
    {
        client->instrumentType = instrumentType;
    }
    return client;
}

void DestroyInstance(void *client)
{
    free(client);
}

static char *trim(char *text)
{
    char *end;
    while (*text == ' ' || *text == '\t')
    {
        text++;
    }
    end = text + strlen(text);
    while (end > text && strchr(" \t\r\n", end[-1]) != NULL)
    {
        *--end = '\0';
    }
    return text;
}

/*
 * The number stored under key in the section [Instrument<type>] of the INI file named by
 * METHOD_EDITOR_PROFILE; defaultValue where the variable, file, section, key or number is missing.
 */
static double profile_value(const MethodEditorClient *client, const char *key, double defaultValue)
{
    const char *path = getenv("METHOD_EDITOR_PROFILE");
    char line[256], section[32];
    int inSection = 0;
    double value = defaultValue;
    FILE *file;
    if (client == NULL || path == NULL || (file = fopen(path, "r")) == NULL)
    {
        return defaultValue;
    }
    snprintf(section, sizeof section, "[Instrument%d]", client->instrumentType);
    while (fgets(line, sizeof line, file) != NULL)
    {
        char *text = trim(line);
        char *equals = strchr(text, '=');
        if (text[0] == '[')
        {
            inSection = strcmp(text, section) == 0;
        }
        else if (inSection && equals != NULL)
        {
            char *number = equals + 1, *end;
            *equals = '\0';
            if (strcmp(trim(text), key) == 0)
            {
                double stored = strtod(number, &end);
                value = end != number ? stored : defaultValue;
                break;
            }
        }
    }
    fclose(file);
    return value;
}

#define GETTER(name) \
    double Get##name(void *client, double defaultValue) { return profile_value(client, #name, defaultValue); }

GETTER(ScanTimeMin)
GETTER(InterScanDelayTimeMin)
GETTER(InterScanDelayTimeMax)
GETTER(CollisionEnergyMin)
GETTER(CollisionEnergyMax)
GETTER(ConeVoltageMin)
GETTER(ConeVoltageMax)
GETTER(LowMass)
GETTER(HighMass)
GETTER(DwellTimeMin)
GETTER(DwellTimeMax)
