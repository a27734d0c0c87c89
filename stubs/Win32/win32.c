/* Stand-in for the Win32 calls the drivers P/Invoke, for Mono on a machine without Win32
 * (mapped in by the drivers' dllmap .config): kernel32 GetPrivateProfileInt reads the INI file,
 * user32 MessageBeep has no sound to play. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The line without leading and trailing blanks. */
static char *trim(char *s)
{
	char *end;
	while (isspace((unsigned char)*s))
		s++;
	end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1]))
		*--end = '\0';
	return s;
}

/* The integer of key in [section] of the INI file (names match in any case; the value's leading
 * digits, 0 when it has none), or def when the file, section or key is missing. */
unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
	char line[1024];
	int in_section = 0;
	unsigned int value = (unsigned int)def;
	FILE *f = fopen(file, "r");
	if (f == NULL)
		return value;
	while (fgets(line, sizeof line, f) != NULL) {
		char *s = trim(line);
		char *eq;
		if (*s == '[') {
			char *close = strchr(s, ']');
			if (close != NULL)
				*close = '\0';
			in_section = strcasecmp(trim(s + 1), section) == 0;
		} else if (in_section && *s != ';' && (eq = strchr(s, '=')) != NULL) {
			*eq = '\0';
			if (strcasecmp(trim(s), key) == 0) {
				value = (unsigned int)strtol(trim(eq + 1), NULL, 10);
				break;
			}
		}
	}
	fclose(f);
	return value;
}

int MessageBeep(unsigned int type)
{
	(void)type;
	return 1;
}
