/*
 * Stand-in for Windows CE's coredll.dll, so that src/Clip/Clipbrd.cs runs under Mono on Linux.
 * It exports the six functions Clipbrd imports and does their work through Mono's own
 * System.Windows.Forms in the calling process, by Mono's embedding API. The dllmap in
 * src/TranslateIt/App.config points "coredll.dll" here.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

#define WM_CUT 0x300
#define WM_COPY 0x301
#define WM_PASTE 0x302
#define WM_CLEAR 0x303
#define WM_UNDO 0x304
#define EM_CANUNDO 0xC6
#define CF_UNICODETEXT 13

static mono_unichar2 *clipboard_text; /* what GetClipboardData gave last */

static MonoClass *forms_class(const char *name)
{
    MonoAssemblyName *assembly_name = mono_assembly_name_new("System.Windows.Forms");
    MonoAssembly *assembly = mono_assembly_loaded(assembly_name);
    mono_assembly_name_free(assembly_name);
    return mono_class_from_name(mono_assembly_get_image(assembly), "System.Windows.Forms", name);
}

/* Calls class_name's method with argc arguments on obj, or the static one when obj is NULL. */
static MonoObject *call(const char *class_name, const char *method_name, int argc, MonoObject *obj, void **args)
{
    MonoMethod *method = mono_class_get_method_from_name(forms_class(class_name), method_name, argc);
    if (obj) method = mono_object_get_virtual_method(obj, method);
    return mono_runtime_invoke(method, obj, args, NULL);
}

static int call_bool(const char *class_name, const char *method_name, MonoObject *obj)
{
    return *(MonoBoolean *)mono_object_unbox(call(class_name, method_name, 0, obj, NULL));
}

/* Hands the edit messages on to the TextBoxBase behind hWnd; other controls and messages give 0. */
void *SendMessage(void *hWnd, uint32_t wMsg, uint32_t wParam, uint32_t lParam)
{
    void *args[1] = { &hWnd };
    MonoObject *box = call("Control", "FromHandle", 1, NULL, args);
    if (!box || !mono_object_isinst(box, forms_class("TextBoxBase"))) return NULL;
    switch (wMsg) {
    case WM_CUT: call("TextBoxBase", "Cut", 0, box, NULL); break;
    case WM_COPY: call("TextBoxBase", "Copy", 0, box, NULL); break;
    case WM_PASTE: call("TextBoxBase", "Paste", 0, box, NULL); break;
    case WM_CLEAR:
        args[0] = mono_string_new(mono_domain_get(), "");
        call("TextBoxBase", "set_SelectedText", 1, box, args);
        break;
    case WM_UNDO: call("TextBoxBase", "Undo", 0, box, NULL); break;
    case EM_CANUNDO: return (void *)(intptr_t)call_bool("TextBoxBase", "get_CanUndo", box);
    }
    return NULL;
}

int IsClipboardFormatAvailable(uint32_t uFormat)
{
    return uFormat == CF_UNICODETEXT && call_bool("Clipboard", "ContainsText", NULL);
}

/* The Forms clipboard needs no opening or closing. */
int OpenClipboard(void *hWndNewOwner) { return 1; }

int CloseClipboard(void) { return 1; }

int EmptyClipboard(void)
{
    call("Clipboard", "Clear", 0, NULL, NULL);
    return 1;
}

/* Gives the text as null-terminated UTF-16, valid until the next call. */
void *GetClipboardData(uint32_t uFormat)
{
    if (uFormat != CF_UNICODETEXT) return NULL;
    MonoString *text = (MonoString *)call("Clipboard", "GetText", 0, NULL, NULL);
    if (!text) return NULL;
    int length = mono_string_length(text);
    free(clipboard_text);
    clipboard_text = calloc(length + 1, sizeof *clipboard_text);
    memcpy(clipboard_text, mono_string_chars(text), length * sizeof *clipboard_text);
    return clipboard_text;
}
