#!/bin/bash
# WelroRia: "bash ejecutar.sh test" instala lo necesario, levanta MariaDB con el esquema, compila y
# corre las pruebas; "bash ejecutar.sh iniciar" levanta MariaDB y los sustitutos de stubs/ y abre el programa.
set -e
cd "$(dirname "$0")"
RAIZ=$PWD
DATOS=${WELRORIA_DATOS:-/tmp/welroria-db}
PUERTO=${WELRORIA_DB_PORT:-3306}
export WELRORIA_DB_PORT=$PUERTO MONO_IOMAP=all

instalar() {
    if ! command -v mono >/dev/null || ! command -v mysqld >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -d /usr/share/fonts/truetype/dseg ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel xvfb xauth x11-utils mariadb-server mariadb-client fonts-dseg >/dev/null
    fi
}

base_de_datos() {
    if ! mysqladmin -uroot -h127.0.0.1 -P"$PUERTO" ping >/dev/null 2>&1; then
        [ -d "$DATOS/mysql" ] || mysql_install_db --user=root --datadir="$DATOS" --auth-root-authentication-method=normal >/dev/null
        (mysqld --user=root --datadir="$DATOS" --socket="$DATOS/sock" --port="$PUERTO" --bind-address=127.0.0.1 --skip-log-bin >"$DATOS.log" 2>&1 &)
        for i in $(seq 60); do mysqladmin -uroot -h127.0.0.1 -P"$PUERTO" ping >/dev/null 2>&1 && break; sleep 1; done
    fi
    mysql -uroot -h127.0.0.1 -P"$PUERTO" < WelroRia/db/schema.sql
}

compilar() {
    dotnet build WelroRia.sln -c Release -nologo -v q
}

case "$1" in
    test)
        instalar; base_de_datos; compilar
        # El corredor se copia junto a las pruebas: config.json queda junto a su ejecutable.
        cp -r ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/. tests/bin/Release/net48/
        xvfb-run -a mono tests/bin/Release/net48/xunit.console.exe tests/bin/Release/net48/Tests.dll -parallel none
        ;;
    iniciar)
        instalar; base_de_datos; compilar
        for s in stubs/*.py; do [ -e "$s" ] && (python3 "$s" >/dev/null 2>&1 &); done
        export PATH="$RAIZ/stubs/bin:$PATH"
        cd WelroRia/bin/Release/net48
        if [ -z "$DISPLAY" ]; then xvfb-run -a -s "-screen 0 1366x768x24" mono WelroRia.exe; else mono WelroRia.exe; fi
        ;;
    *)
        echo "uso: bash ejecutar.sh test|iniciar"; exit 2
        ;;
esac
