/*
 * Stands in for the Access ODBC driver that CFRDataBase names ("Microsoft Access Driver (*.mdb)").
 * The code's connection string names the database file with Dbq=; the SQLite ODBC driver
 * (libsqlite3odbc.so) reads it from Database=. This library defines SQLDriverConnect only: it
 * turns each Dbq= key into Database= and hands the call to the SQLite driver, loaded with dlopen.
 * Every other ODBC call resolves to the SQLite driver through this library's link to it.
 * Built and registered by .ci/setup-odbc.sh.
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>

#ifndef SQLITE_ODBC_DRIVER
#define SQLITE_ODBC_DRIVER "libsqlite3odbc.so"
#endif

typedef SQLRETURN (SQL_API *DriverConnectFunction)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT,
                                                   SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC hdbc, SQLHWND hwnd, SQLCHAR *connIn, SQLSMALLINT connInLength,
                                   SQLCHAR *connOut, SQLSMALLINT connOutMax, SQLSMALLINT *connOutLength,
                                   SQLUSMALLINT completion)
{
    static DriverConnectFunction sqliteDriverConnect = NULL;
    if (sqliteDriverConnect == NULL)
    {
        void *driver = dlopen(SQLITE_ODBC_DRIVER, RTLD_NOW | RTLD_GLOBAL);
        if (driver == NULL || (sqliteDriverConnect = (DriverConnectFunction)dlsym(driver, "SQLDriverConnect")) == NULL)
            return SQL_ERROR;
    }

    size_t length = connIn == NULL ? 0 : (connInLength == SQL_NTS ? strlen((const char *)connIn) : (size_t)connInLength);
    /* "Database=" is 5 characters longer than "Dbq=", and a key starts at most every 5 characters. */
    char *converted = malloc(length * 2 + 1);
    if (converted == NULL)
        return SQL_ERROR;
    size_t in = 0, out = 0;
    int keyStart = 1;
    while (in < length)
    {
        if (keyStart && length - in >= 4 && strncasecmp((const char *)connIn + in, "Dbq=", 4) == 0)
        {
            memcpy(converted + out, "Database=", 9);
            out += 9;
            in += 4;
            keyStart = 0;
            continue;
        }
        char c = (char)connIn[in++];
        converted[out++] = c;
        if (c == ';')
            keyStart = 1;
        else if (c != ' ')
            keyStart = 0;
    }
    converted[out] = '\0';

    SQLRETURN result = sqliteDriverConnect(hdbc, hwnd, (SQLCHAR *)converted, SQL_NTS, connOut, connOutMax,
                                           connOutLength, completion);
    free(converted);
    return result;
}
