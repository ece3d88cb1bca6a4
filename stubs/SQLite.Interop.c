/* Stand-in for the native SQLite.Interop.dll of System.Data.SQLite 1.0.111, for machines (Arm) that the
   package carries no build for. Only the *_interop functions that the site's runs call; the plain
   sqlite3_* ones come from Debian's libsqlite3, which this is linked against. */
#include <sqlite3.h>
#include <string.h>

#define TEXT(name, expr) const void *name { const char *r = (const char *)(expr); *len = r ? strlen(r) : 0; return r; }

static void last_rows_affected(sqlite3_context *c, int n, sqlite3_value **v)
{
    sqlite3_result_int(c, sqlite3_changes(sqlite3_context_db_handle(c)));
}

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int ext, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    if (rc == SQLITE_OK)
        rc = sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
    return rc;
}

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *s) { return sqlite3_finalize(s); }
int sqlite3_reset_interop(sqlite3_stmt *s) { return sqlite3_reset(s); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }
const char *interop_libversion(void) { return sqlite3_libversion(); }
const char *interop_sourceid(void) { return sqlite3_sourceid(); }

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int n, sqlite3_stmt **s, const char **rest, int *nrest)
{
    int rc = sqlite3_prepare_v2(db, sql, n, s, rest);
    *nrest = n - (int)(*rest - sql);
    return rc;
}

TEXT(sqlite3_errmsg_interop(sqlite3 *db, int *len), sqlite3_errmsg(db))
TEXT(sqlite3_column_name_interop(sqlite3_stmt *s, int i, int *len), sqlite3_column_name(s, i))
TEXT(sqlite3_column_decltype_interop(sqlite3_stmt *s, int i, int *len), sqlite3_column_decltype(s, i))
TEXT(sqlite3_column_text_interop(sqlite3_stmt *s, int i, int *len), sqlite3_column_text(s, i))
TEXT(sqlite3_bind_parameter_name_interop(sqlite3_stmt *s, int i, int *len), sqlite3_bind_parameter_name(s, i))
