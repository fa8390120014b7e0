/* RomLibrary.h: declarations of the project's functions kept in the ROM library area (modules
   marked in Build -> ROM module selection); none yet */
#ifndef	_ROMLIBRARY_H_
#define	_ROMLIBRARY_H_

#endif
