/*
 * Stand-in for the one user32.dll call that the window needs under Mono on Linux:
 * RegisterWindowMessage. Mono has no user32, and MainForm.WndProc asks for the restore
 * message id on every window message. This library really registers names: the same name
 * gets the same id, new names get the next id from 0xC000 up, as the Windows call does.
 * The build compiles it into the output folder as libuser32.so, where Mono finds it for
 * "user32.dll". Other user32 calls stay absent and fail as before, caught by their callers.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define FIRST_MESSAGE_ID 0xC000u
#define LAST_MESSAGE_ID 0xFFFFu

static char **names;
static unsigned int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

unsigned int RegisterWindowMessage(const char *name)
{
	unsigned int id = 0, i;
	char **grown;

	if (name == NULL || name[0] == '\0')
		return 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < count; i++) {
		if (strcasecmp(names[i], name) == 0) {
			id = FIRST_MESSAGE_ID + i;
			break;
		}
	}
	if (id == 0 && FIRST_MESSAGE_ID + count <= LAST_MESSAGE_ID) {
		grown = realloc(names, (count + 1) * sizeof(char *));
		if (grown != NULL) {
			names = grown;
			names[count] = strdup(name);
			if (names[count] != NULL)
				id = FIRST_MESSAGE_ID + count++;
		}
	}
	pthread_mutex_unlock(&lock);
	return id;
}
