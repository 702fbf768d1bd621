#!/bin/bash
# Substitutos dos servidores da empresa: roda um comando com o FTP (pyftpdlib em
# 127.0.0.1:2121, usuário meltavo / meltavo123, raiz = cópia nova de stubs/ftp) e os
# programas WebSpeed do ERP (stubs/erp/erp.py em 127.0.0.1:8081, dados = cópia nova de
# dados.json) no ar.
# Uso: bash stubs/servidores.sh COMANDO [ARGUMENTOS...]
# O comando vê TORROZA_FTP (raiz do FTP) e TORROZA_ERP_DADOS (dados do ERP).
# No fim os servidores param e as cópias são apagadas; sai com o código do comando.
set -u

if [ $# -eq 0 ]; then
    echo "uso: bash $0 COMANDO [ARGUMENTOS...]" >&2
    exit 2
fi

stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
tmp="$(mktemp -d)"
ftp_pid=""
erp_pid=""

para() {
    for pid in $ftp_pid $erp_pid; do
        kill "$pid" 2>/dev/null
        wait "$pid" 2>/dev/null
    done
    rm -rf "$tmp"
}
trap para EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

porta_responde() {
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

for porta in 2121 8081; do
    if porta_responde "$porta"; then
        echo "servidores.sh: a porta $porta já está em uso" >&2
        exit 1
    fi
done

cp -r "$stubs/ftp" "$tmp/ftp"
cp "$stubs/erp/dados.json" "$tmp/dados.json"

/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$tmp/ftp" \
    -u meltavo -P meltavo123 >"$tmp/ftp.log" 2>&1 &
ftp_pid=$!
/usr/bin/python3 "$stubs/erp/erp.py" 8081 "$tmp/dados.json" "$tmp/ftp" >"$tmp/erp.log" 2>&1 &
erp_pid=$!

for i in $(seq 100); do
    if porta_responde 2121 && porta_responde 8081; then
        break
    fi
    if [ "$i" -eq 100 ] || ! kill -0 "$ftp_pid" 2>/dev/null || ! kill -0 "$erp_pid" 2>/dev/null; then
        echo "servidores.sh: os servidores não subiram em 10 s" >&2
        cat "$tmp/ftp.log" "$tmp/erp.log" >&2
        exit 1
    fi
    sleep 0.1
done

export TORROZA_FTP="$tmp/ftp"
export TORROZA_ERP_DADOS="$tmp/dados.json"

"$@"
exit $?
