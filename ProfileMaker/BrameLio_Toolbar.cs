/*
 * Declares the result codes returned by the profile maker calls and the list of error kinds for
 * its environment, parse, section, entry and profile steps.
 */
using Microsoft.Win32;

namespace ProfileMaker
{
    public enum RetCode 
    { 
        RET_OK = 0, 
        RET_ERROR = -1 
    };

    public enum Error 
    { 
        NONE,

        ERR_GET_ENV,
        ERR_PARSE,
        ERR_GET_SECTION,
        ERR_SET_SECTION,
        ERR_GET_ENTRY,
        ERR_SET_ENTRY,

        ERR_ADD_SECTION,
        ERR_ADD_ENTRY,
        ERR_GET_DATA,
        ERR_UPDATE_DATA,

        ERR_ADD_PROFILE,
        ERR_SET_PROFILE
    };
}
