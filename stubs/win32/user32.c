/* Stand-in for user32: FindWindow looks through the X display's windows; device notifications
 * are registered, but no device comes or goes here. */
#include <stdlib.h>
#include <string.h>
#include <xcb/xcb.h>
#include "win32.h"

#define DBT_DEVTYP_DEVICEINTERFACE 5

typedef struct { DWORD dbcc_size, dbcc_devicetype, dbcc_reserved; GUID dbcc_classguid; uint16_t dbcc_name[1]; } DEV_BROADCAST_DEVICEINTERFACE;

/* The window below parent, itself included, whose WM_NAME is title; 0 when none. */
static xcb_window_t find_title(xcb_connection_t *display, xcb_window_t parent, const char *title)
{
    xcb_window_t found = 0;
    xcb_get_property_reply_t *name = xcb_get_property_reply(display,
        xcb_get_property(display, 0, parent, XCB_ATOM_WM_NAME, XCB_GET_PROPERTY_TYPE_ANY, 0, 1024), NULL);
    if (name && xcb_get_property_value_length(name) == (int)strlen(title)
        && memcmp(xcb_get_property_value(name), title, strlen(title)) == 0)
        found = parent;
    free(name);
    xcb_query_tree_reply_t *tree = found ? NULL : xcb_query_tree_reply(display, xcb_query_tree(display, parent), NULL);
    for (int i = 0; tree && !found && i < xcb_query_tree_children_length(tree); i++)
        found = find_title(display, xcb_query_tree_children(tree)[i], title);
    free(tree);
    return found;
}

int32_t FindWindow(const char *class_name, const char *title)
{
    int screen_number;
    xcb_window_t found = 0;
    xcb_connection_t *display = xcb_connect(NULL, &screen_number);
    if (!xcb_connection_has_error(display)) {
        xcb_screen_iterator_t screen = xcb_setup_roots_iterator(xcb_get_setup(display));
        for (; screen_number > 0; screen_number--)
            xcb_screen_next(&screen);
        found = find_title(display, screen.data->root, title);
    }
    xcb_disconnect(display);
    return found;
}

void *RegisterDeviceNotification(void *recipient, const DEV_BROADCAST_DEVICEINTERFACE *filter, DWORD flags)
{
    static int registrations;
    if (filter->dbcc_size != sizeof *filter || filter->dbcc_devicetype != DBT_DEVTYP_DEVICEINTERFACE)
        return NULL;
    return (void *)(intptr_t)++registrations;
}
