/*
 * Stand-in for the FeliCa reader library felica.dll, built to libfelica.so.
 * It is not the real library: it is a reader that is always connected and has one
 * card place. The card on the reader is the file named by the environment variable
 * FELICA_CARD, holding the card's IDm as 16 hex digits; no variable, no file or an
 * empty file means no card. The file is read at each poll.
 */
#include <stdio.h>
#include <stdlib.h>

typedef int BOOL;

typedef struct {
    unsigned char *system_code;
    unsigned char time_slot;
} structure_polling;

typedef struct {
    unsigned char *card_idm;
    unsigned char *card_pmm;
} structure_card_information;

BOOL initialize_library(void) { return 1; }
BOOL dispose_library(void) { return 1; }
BOOL open_reader_writer_auto(void) { return 1; }
BOOL close_reader_writer(void) { return 1; }

BOOL polling_and_get_card_information(structure_polling *polling,
                                      unsigned char *number_of_cards,
                                      structure_card_information *card_information)
{
    unsigned char idm[8];
    const char *path = getenv("FELICA_CARD");
    FILE *card = path ? fopen(path, "r") : NULL;
    int read = 0;

    (void)polling;
    if (card) {
        while (read < 8 && fscanf(card, "%2hhx", &idm[read]) == 1)
            read++;
        fclose(card);
    }
    if (read < 8) {
        *number_of_cards = 0;
        return 0;
    }
    *number_of_cards = 1;
    for (read = 0; read < 8; read++)
        card_information->card_idm[read] = idm[read];
    return 1;
}
