/*
 * Stand-in for Windows Installer's msi.dll, which does not exist here. It holds the two entry
 * points that DTF's ProductInstallation.AllProducts and a product's PackageName reach, over the
 * installed-products file that the Burn stand-in keeps: the file named by the environment variable
 * INSTALLED_PRODUCTS, a line per product (product code, upgrade code, version, machine or user,
 * package file name). Built as libmsi.so, Mono loads it for DTF's "msi.dll" from LD_LIBRARY_PATH.
 * Strings are UTF-16, as Windows passes them.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t WCHAR;

#define ERROR_SUCCESS 0
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_UNKNOWN_PRODUCT 1605
#define ERROR_UNKNOWN_PROPERTY 1608
#define MSIINSTALLCONTEXT_USERUNMANAGED 2
#define MSIINSTALLCONTEXT_MACHINE 4

struct product
{
    char code[64], upgrade_code[64], version[64], context[16], package_name[256];
};

static void narrow(const WCHAR *text, char *out, size_t size)
{
    size_t i;
    for (i = 0; text && text[i] && i + 1 < size; i++)
    {
        out[i] = (char)text[i];
    }
    out[i] = '\0';
}

static unsigned context_of(const struct product *product)
{
    return strcmp(product->context, "user") == 0 ? MSIINSTALLCONTEXT_USERUNMANAGED : MSIINSTALLCONTEXT_MACHINE;
}

/* Finds the index-th listed product in the contexts asked for, of the product code when one is named. */
static int find_product(const WCHAR *product_code, unsigned contexts, unsigned index, struct product *found)
{
    const char *path = getenv("INSTALLED_PRODUCTS");
    FILE *file = path ? fopen(path, "r") : NULL;
    char line[1024], code[64];
    int listed = 0;

    narrow(product_code, code, sizeof code);
    while (file && !listed && fgets(line, sizeof line, file))
    {
        listed = sscanf(line, "%63s %63s %63s %15s %255s", found->code, found->upgrade_code, found->version, found->context, found->package_name) == 5 &&
            (context_of(found) & contexts) && (!product_code || strcasecmp(code, found->code) == 0) && index-- == 0;
    }
    if (file)
    {
        fclose(file);
    }
    return listed;
}

/* Writes text and its terminating zero into a buffer of *length characters, or asks for more. */
static unsigned copy_out(const char *text, WCHAR *buffer, unsigned *length)
{
    unsigned needed = (unsigned)strlen(text), i;
    if (buffer == NULL || *length <= needed)
    {
        *length = needed;
        return buffer == NULL ? ERROR_SUCCESS : ERROR_MORE_DATA;
    }
    for (i = 0; i <= needed; i++)
    {
        buffer[i] = (unsigned char)text[i];
    }
    *length = needed;
    return ERROR_SUCCESS;
}

/* Per-user products are listed with no user SID. */
unsigned MsiEnumProductsExW(const WCHAR *szProductCode, const WCHAR *szUserSid, unsigned dwContext, unsigned dwIndex,
    WCHAR *szInstalledProductCode, unsigned *pdwInstalledContext, WCHAR *szSid, unsigned *pcchSid)
{
    struct product product;
    unsigned code_length = 39, no_sid_length = 0;

    if (!find_product(szProductCode, dwContext, dwIndex, &product))
    {
        return ERROR_NO_MORE_ITEMS;
    }
    if (szInstalledProductCode)
    {
        copy_out(product.code, szInstalledProductCode, &code_length);
    }
    if (pdwInstalledContext)
    {
        *pdwInstalledContext = context_of(&product);
    }
    return copy_out("", szSid, pcchSid ? pcchSid : &no_sid_length);
}

unsigned MsiGetProductInfoExW(const WCHAR *szProductCode, const WCHAR *szUserSid, unsigned dwContext, const WCHAR *szProperty,
    WCHAR *szValue, unsigned *pcchValue)
{
    struct product product;
    char property[64];

    if (!find_product(szProductCode, dwContext, 0, &product))
    {
        return ERROR_UNKNOWN_PRODUCT;
    }
    narrow(szProperty, property, sizeof property);
    if (strcmp(property, "PackageName") != 0)
    {
        return ERROR_UNKNOWN_PROPERTY;
    }
    return copy_out(product.package_name, szValue, pcchValue);
}
