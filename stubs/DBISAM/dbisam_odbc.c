/*
 * Stand-in for the "BelnoRen DBISAM 4 Driver", the ODBC driver through which 028's DmsDatabase reads
 * Lacerte's DMS database (a DBISAM catalog: a folder holding one file per table, DATA01A.dat and so
 * on). Here each table file is a SQLite database holding that one table, and the driver is SQLite's
 * own ODBC driver (Debian's libsqliteodbc): this library only opens the connection. Its
 * SQLDriverConnect turns "CatalogName=<dir>" into an in-memory SQLite database with every <dir>/<TABLE>.dat
 * attached under its table name, so "SELECT ... FROM DATA01A" finds the table of DATA01A.dat; all other
 * SQL* entry points are SQLite's (this library is linked against libsqlite3odbc.so, so the driver
 * manager's lookups on it reach them). The SQL is SQLite's: what only DBISAM understands fails as
 * SQLite reports it. SQLColAttribute answers as DBISAM does where SQLite's driver differs: a result
 * column computed by an expression is named "Expression", and a binary column's type is binary
 * (SQLite's driver gives SQL_CHAR as the concise type of binary columns). Built as
 * libBelnoRen.DBISAM.so and registered under the driver's name in odbcinst.ini.
 */
#include <ctype.h>
#include <dirent.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef short SQLRETURN;
typedef short SQLSMALLINT;
typedef unsigned short SQLUSMALLINT;
typedef unsigned char SQLCHAR;
typedef void *SQLHANDLE;

#define SQL_SUCCESS 0
#define SQL_SUCCESS_WITH_INFO 1
#define SQL_ERROR (-1)
#define SQL_NTS (-3)
#define SQL_HANDLE_STMT 3
#define SQL_PARAM_INPUT 1
#define SQL_C_CHAR 1
#define SQL_VARCHAR 12
#define SQL_COLUMN_NAME 1
#define SQL_DESC_CONCISE_TYPE 2
#define SQL_DESC_LABEL 18
#define SQL_DESC_TYPE 1002
#define SQL_DESC_NAME 1011
#define SQL_BINARY (-2)
#define SQL_VARBINARY (-3)
#define SQL_LONGVARBINARY (-4)

typedef SQLRETURN (*DriverConnectFn)(SQLHANDLE, void *, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT,
                                     SQLSMALLINT *, SQLUSMALLINT);
typedef SQLRETURN (*AllocHandleFn)(SQLSMALLINT, SQLHANDLE, SQLHANDLE *);
typedef SQLRETURN (*ExecDirectFn)(SQLHANDLE, SQLCHAR *, int);
typedef SQLRETURN (*FreeHandleFn)(SQLSMALLINT, SQLHANDLE);
typedef SQLRETURN (*BindParameterFn)(SQLHANDLE, SQLUSMALLINT, SQLSMALLINT, SQLSMALLINT, SQLSMALLINT, unsigned long,
                                     SQLSMALLINT, void *, long, long *);
typedef SQLRETURN (*DisconnectFn)(SQLHANDLE);
typedef SQLRETURN (*ColAttributeFn)(SQLHANDLE, SQLUSMALLINT, SQLUSMALLINT, void *, SQLSMALLINT, SQLSMALLINT *,
                                    long *);
typedef SQLRETURN (*DescribeColFn)(SQLHANDLE, SQLUSMALLINT, SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLSMALLINT *,
                                   unsigned long *, SQLSMALLINT *, SQLSMALLINT *);

static void *sqlite_driver(void)
{
    static void *lib;
    if (!lib)
        lib = dlopen("libsqlite3odbc.so", RTLD_NOW | RTLD_LOCAL);
    return lib;
}

/* Copies the value of key (case-insensitive) in "k=v;k=v" into out; 1 when found. */
static int get_attribute(const char *conn, const char *key, char *out, size_t size)
{
    size_t klen = strlen(key);
    const char *p = conn;
    while (*p) {
        while (*p == ';' || isspace((unsigned char)*p)) p++;
        if (strncasecmp(p, key, klen) == 0 && p[klen] == '=') {
            const char *v = p + klen + 1, *end = strchr(v, ';');
            size_t n = end ? (size_t)(end - v) : strlen(v);
            if (n >= size) n = size - 1;
            memcpy(out, v, n);
            out[n] = 0;
            return 1;
        }
        p = strchr(p, ';');
        if (!p) break;
    }
    return 0;
}

/* Attaches every <dir>/<TABLE>.dat as schema <TABLE>. */
static SQLRETURN attach_tables(SQLHANDLE hdbc, const char *dir)
{
    AllocHandleFn alloc = (AllocHandleFn)dlsym(sqlite_driver(), "SQLAllocHandle");
    ExecDirectFn exec = (ExecDirectFn)dlsym(sqlite_driver(), "SQLExecDirect");
    FreeHandleFn release = (FreeHandleFn)dlsym(sqlite_driver(), "SQLFreeHandle");
    BindParameterFn bind = (BindParameterFn)dlsym(sqlite_driver(), "SQLBindParameter");
    SQLRETURN rc = SQL_SUCCESS;
    struct dirent *e;
    DIR *d = opendir(dir);
    if (!d) return SQL_ERROR;
    while (rc == SQL_SUCCESS && (e = readdir(d)) != NULL) {
        size_t n = strlen(e->d_name);
        char sql[512], path[4096], table[256];
        long path_len = SQL_NTS;
        SQLHANDLE stmt;
        if (n <= 4 || n - 4 >= sizeof table || strcasecmp(e->d_name + n - 4, ".dat") != 0) continue;
        memcpy(table, e->d_name, n - 4);
        table[n - 4] = 0;
        /* the file name is bound as a parameter; the schema name is an identifier, quoted */
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        snprintf(sql, sizeof sql, "ATTACH DATABASE ? AS \"%s\"", table);
        if (alloc(SQL_HANDLE_STMT, hdbc, &stmt) != SQL_SUCCESS) { rc = SQL_ERROR; break; }
        rc = bind(stmt, 1, SQL_PARAM_INPUT, SQL_C_CHAR, SQL_VARCHAR, strlen(path), 0, path, 0, &path_len);
        if (rc == SQL_SUCCESS || rc == SQL_SUCCESS_WITH_INFO)
            rc = exec(stmt, (SQLCHAR *)sql, SQL_NTS);
        if (rc == SQL_SUCCESS_WITH_INFO) rc = SQL_SUCCESS;
        release(SQL_HANDLE_STMT, stmt);
    }
    closedir(d);
    return rc;
}

SQLRETURN SQLDriverConnect(SQLHANDLE hdbc, void *hwnd, SQLCHAR *in, SQLSMALLINT inlen, SQLCHAR *out,
                           SQLSMALLINT outmax, SQLSMALLINT *outlen, SQLUSMALLINT completion)
{
    DriverConnectFn connect;
    char conn[4096], dir[2048], sqlite[4200];
    SQLRETURN rc;
    size_t n = inlen == SQL_NTS ? strlen((char *)in) : (size_t)inlen;
    if (!sqlite_driver() || !(connect = (DriverConnectFn)dlsym(sqlite_driver(), "SQLDriverConnect")))
        return SQL_ERROR;
    if (n >= sizeof conn) n = sizeof conn - 1;
    memcpy(conn, in, n);
    conn[n] = 0;
    if (!get_attribute(conn, "CatalogName", dir, sizeof dir))
        return connect(hdbc, hwnd, in, inlen, out, outmax, outlen, completion);

    snprintf(sqlite, sizeof sqlite, "Database=:memory:;%s", conn);
    rc = connect(hdbc, hwnd, (SQLCHAR *)sqlite, SQL_NTS, out, outmax, outlen, completion);
    if (rc == SQL_SUCCESS || rc == SQL_SUCCESS_WITH_INFO) {
        if (attach_tables(hdbc, dir) != SQL_SUCCESS) {
            ((DisconnectFn)dlsym(sqlite_driver(), "SQLDisconnect"))(hdbc);
            return SQL_ERROR;
        }
    }
    return rc;
}

/* A name that is not a plain identifier is SQLite's text of an expression. */
static int is_expression(const char *name)
{
    for (; *name; name++)
        if (!isalnum((unsigned char)*name) && *name != '_') return 1;
    return 0;
}

SQLRETURN SQLColAttribute(SQLHANDLE stmt, SQLUSMALLINT col, SQLUSMALLINT field, void *text, SQLSMALLINT textmax,
                          SQLSMALLINT *textlen, long *number)
{
    ColAttributeFn attribute;
    SQLRETURN rc;
    if (!sqlite_driver() || !(attribute = (ColAttributeFn)dlsym(sqlite_driver(), "SQLColAttribute")))
        return SQL_ERROR;
    rc = attribute(stmt, col, field, text, textmax, textlen, number);
    if (rc != SQL_SUCCESS && rc != SQL_SUCCESS_WITH_INFO) return rc;

    if ((field == SQL_DESC_NAME || field == SQL_COLUMN_NAME || field == SQL_DESC_LABEL) && text && textmax > 0
        && is_expression((char *)text)) {
        snprintf((char *)text, (size_t)textmax, "%s", "Expression");
        if (textlen) *textlen = 10;
    }
    else if ((field == SQL_DESC_CONCISE_TYPE || field == SQL_DESC_TYPE) && number) {
        DescribeColFn describe = (DescribeColFn)dlsym(sqlite_driver(), "SQLDescribeCol");
        SQLSMALLINT type = 0;
        if (describe && describe(stmt, col, NULL, 0, NULL, &type, NULL, NULL, NULL) >= 0
            && (type == SQL_BINARY || type == SQL_VARBINARY || type == SQL_LONGVARBINARY))
            *number = type;
    }
    return rc;
}
