#!/usr/bin/env bash
# Starts WelteVan: services, a demo user of group 11, then the program under Mono.
set -e
cd "$(dirname "$0")"
bash .ci/services.sh
mysql weltevan_fincas -e "INSERT INTO users (username, pass, user_group_id, admin_estate_id)
  VALUES ('demo', 'demo', 11, '1') ON DUPLICATE KEY UPDATE pass = 'demo', user_group_id = 11;"
echo "Usuario: demo   Contraseña: demo"
dotnet build src/WelteVan.csproj -v q -nologo
cd src/bin/Debug/net48
# The importers write to C:\Alsanex\Weltevan\Importados\<programa>: under MONO_IOMAP that is
# this folder below the working directory.
mkdir -p C:/Alsanex/Weltevan/Importados/{GesFincas,NetFincas,FincasPlus,Aplifisa,CfinH} C:/IesaPrgs/Gesfincas/DATOS
# GesFincas reads its copies as C:\Alsanex\...\GesFincas\\\<tabla>.dbf, a relative path that
# MONO_IOMAP does not map: a link with that literal name points at each copy.
for t in comuni bloques pisos personas persocon; do
  ln -sf "C:/Alsanex/Weltevan/Importados/GesFincas/$t.dbf" 'C:\Alsanex\Weltevan\Importados\GesFincas\\\'"$t.dbf"
done
# Mono's X input method setup is not safe with the splash screen's own UI thread.
export MONO_WINFORMS_XIM_STYLE=disabled
if [ -z "$DISPLAY" ]; then
  exec env MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x800x24" mono WelteVan.exe
fi
MONO_IOMAP=all exec mono WelteVan.exe
