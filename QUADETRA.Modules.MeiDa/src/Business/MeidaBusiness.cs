/*
 * Sets up the embedded Chromium browser for a takeaway merchant web portal and holds the scripts
 * the host injects into its pages. CreateCefSetting gives one fixed cache folder and user agent to
 * the browser. The JavaScript strings hand page events to objects the page has to expose as
 * globals: loginWatcher, reminder, printer, player and osk. Two of them report login errors and
 * the new-order badge count. The others route the page's order printing and sound playback to the
 * host and add an on-screen keyboard to text fields.
 */
using CefSharp;
using System;
using System.IO;

namespace WpfClient.Modules.MeiDa.Business {
    public static class MeidaBusiness {
        /// <summary>
        /// Lives under the application base folder. Because CreateCefSetting uses it as the cache
        /// path, cookies and login state stay on disk between runs.
        /// </summary>
        public static readonly string CookieDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cookies");

        public static string MeituanClientUserAgent = "MeituanWaimai/3.0.1.0/32 Windows/6.3 Id/{BD20CCBA-A7C9-498B-BDFD-268792A0B2EF}";

        /// <summary>
        /// Returns a new settings object on each call. It can be passed to CefHelper.Init, which
        /// ignores a null value.
        /// </summary>
        public static CefSettings CreateCefSetting()
        {
            CefSettings setting = new CefSettings()
            {
                CachePath = CookieDirectory,
                UserAgent = MeituanClientUserAgent,
            };
            return setting;
        }

        public static string LoginPrefix = "https://wmpass.baidu.com/ucenter/userlogin";

        /// <summary>
        /// Reads the first element with class form-error-msg. If the page has none, errorTooltip is
        /// undefined and the script throws. After that, each DOM change inside the element sends
        /// its current innerHTML to loginWatcher.setLoginResult, so the host sees every error text
        /// the form shows.
        /// </summary>
        public static string AttachHandleLoginErrorJS = @"
    function watchLoginError(e) {
        var target = e.currentTarget;
        loginWatcher.setLoginResult(target.innerHTML);
    }

    var errorTooltip = document.getElementsByClassName('form-error-msg')[0];
    errorTooltip.removeEventListener('DOMSubtreeModified', watchLoginError);
    errorTooltip.addEventListener('DOMSubtreeModified', watchLoginError);";

        /// <summary>
        /// The whole block is guarded by ordernew being undefined. var hoists ordernew to global
        /// scope, so it is undefined on the first run and already set on any later run in the same
        /// page, which stops duplicate listeners and observers. The script watches the second
        /// element with class crm-badge: DOMSubtreeModified catches text changes and the
        /// MutationObserver catches attribute changes such as style. It sets reminder.newOrderCount
        /// once at the end so the count is right before any change. For example, a visible badge
        /// showing 3 gives 3, a badge hidden with display none gives 0, and non-numeric text gives
        /// NaN.
        /// </summary>
        public static string AttachHandleNewOrderCountJS = @"
    if (ordernew == undefined) {
        function remindNewOrderCount(target) {
            var count = '0';
            if (target.style['display'] != 'none') {
                count = target.innerHTML;
            }
            reminder.newOrderCount = parseInt(count);
        }

        function watchDomChange(e) {
            var target = e.currentTarget;
            remindNewOrderCount(target);
        }

        var ordernew = document.getElementsByClassName('crm-badge')[1];
        ordernew.removeEventListener('DOMSubtreeModified', watchDomChange);
        ordernew.addEventListener('DOMSubtreeModified', watchDomChange);

        var observer = new MutationObserver(function(mutations) {
            mutations.forEach(function(mutation) {
                remindNewOrderCount(mutation.target);
            });
        });
        // 配置观察选项:
        var config = { attributes: true }
        observer.observe(ordernew, config);

        remindNewOrderCount(ordernew);
    }";

        /// <summary>
        /// Installs a small require/define module loader, but only if require is not already set.
        /// The script therefore has to run before any other loader defines it, or nothing here
        /// takes effect. When define receives the printAction module, its factory is swapped for
        /// newPrint. That module's printOrderInfo sends its first argument, JSON-serialized, to
        /// printer.printJsonOrders instead of printing in the page. require.async counts pending
        /// script loads and calls back once all of them are done. Each script load times out after
        /// 5000 ms.
        /// </summary>
        public static string ReplacePrintJS = @"
;
var require, define;
! function(e) {
    if (!require) {
        var r = document.getElementsByTagName('head')[0],
            t = {},
            n = {},
            i = {},
            o = {},
            a = {},
            s = {},
            u = function(e, t) {
                if (!(e in o)) {
                    o[e] = !0;
                    var n = document.createElement('script');
                    if (t) {
                        var i = setTimeout(t, require.timeout);
                        n.onerror = function() {
                            clearTimeout(i),
                                t()
                        };
                        var a = function() {
                            clearTimeout(i)
                        };
                        'onload' in n ? n.onload = a : n.onreadystatechange = function() {
                            ('loaded' === this.readyState || 'complete' === this.readyState) && a()
                        }
                    }
                    return n.type = 'text/javascript',
                        n.src = e,
                        r.appendChild(n),
                        n
                }
            },
            c = function(e, r, n) {
                var i = t[e] || (t[e] = []);
                i.push(r);
                var o, c = a[e] || a[e + '.js'] || {},
                    p = c.pkg;
                o = p ? s[p].url || s[p].uri : c.url || c.uri || e,
                    u(o, n && function() {
                        n(e)
                    })
            };

        newPrint = function(e, r, t) {
                w = function(e, r, t, i) {
                    printer.printJsonOrders(JSON.stringify(e));
                };
                t.exports = { printOrderInfo: w }
            },
            define = function(e, r) {
                if (e == 'common:widget/components/printAction/printAction.js') {
                    r = newPrint;
                }
                e = e.replace(/\.js$/i, ''),
                    n[e] = r;
                var i = t[e];
                if (i) {
                    for (var o = 0, a = i.length; a > o; o++)
                        i[o]();
                    delete t[e]
                }
            },
            require = function(e) {
                if (e && e.splice)
                    return require.async.apply(this, arguments);
                e = require.alias(e);
                var r = i[e];
                if (r)
                    return r.exports;
                var t = n[e];
                if (!t)
                    throw '[ModJS] Cannot find module `' + e + '`';
                r = i[e] = {
                    exports: {}
                };
                var o = 'function' == typeof t ? t.apply(r, [require, r.exports, r]) : t;
                return o && (r.exports = o),
                    r.exports && !r.exports['default'] && Object.defineProperty && Object.isExtensible(r.exports) && Object.defineProperty(r.exports, 'default', {
                        value: r.exports
                    }),
                    r.exports
            },
            require.async = function(r, t, i) {
                function o(e) {
                    for (var r, t = 0, l = e.length; l > t; t++) {
                        var f = require.alias(e[t]);
                        f in n ? (r = a[f] || a[f + '.js'],
                            r && 'deps' in r && o(r.deps)) : f in u || (u[f] = !0,
                            p++,
                            c(f, s, i),
                            r = a[f] || a[f + '.js'],
                            r && 'deps' in r && o(r.deps))
                    }
                }

                function s() {
                    if (0 === p--) {
                        for (var n = [], i = 0, o = r.length; o > i; i++)
                            n[i] = require(r[i]);
                        t && t.apply(e, n)
                    }
                }
                'string' == typeof r && (r = [r]);
                var u = {},
                    p = 0;
                o(r),
                    s()
            },
            require.resourceMap = function(e) {
                var r, t;
                t = e.res;
                for (r in t)
                    t.hasOwnProperty(r) && (a[r] = t[r]);
                t = e.pkg;
                for (r in t)
                    t.hasOwnProperty(r) && (s[r] = t[r])
            },
            require.loadJs = function(e) {
                u(e)
            },
            require.loadCss = function(e) {
                if (e.content) {
                    var t = document.createElement('style');
                    t.type = 'text/css',
                        t.styleSheet ? t.styleSheet.cssText = e.content : t.innerHTML = e.content,
                        r.appendChild(t)
                } else if (e.url) {
                    var n = document.createElement('link');
                    n.href = e.url,
                        n.rel = 'stylesheet',
                        n.type = 'text/css',
                        r.appendChild(n)
                }
            },
            require.alias = function(e) {
                return e.replace(/\.js$/i, '')
            },
            require.timeout = 5e3
    }
}(this);";

        /// <summary>
        /// Replaces window.cefQuery. The request is split at its first colon into a verb and data.
        /// For example, 'Window.SoundPlayByName:neworder' plays 'neworder'. A request with no colon
        /// gives the whole string as the verb and empty data. Window.PlaySound plays the key stored
        /// under SOUND_KEY in localStorage, or '1' if nothing is stored. Any other verb is ignored.
        /// </summary>
        public static string ReplacePlaySoundJS = @"
window.cefQuery = function(query) {
    if (!query || !query.request) {
        return
    }

    var anchor = query.request.indexOf(':');
    if (anchor < 0) {
        anchor = query.request.length;
    }
    var verb = query.request.slice(0, anchor);
    var queryData = query.request.slice(anchor + 1);

    if (verb == 'Window.PlaySound') {
        var soundKey = window.localStorage.getItem('SOUND_KEY') || '1';
        player.playSound(soundKey);
    }

    if (verb == 'Window.SoundPlayByName') {
        player.playSound(queryData);
    }
}";

        /// <summary>
        /// A jQuery plugin that shows osk (800 by 311 px) when an input is clicked and hides it on
        /// blur or on window scroll. It binds only to inputs and textareas that exist when the
        /// script runs. The keyboard goes below the field if more than 311 px are free there,
        /// otherwise above. For example, in a 768 px high window a field with top 600 and height 40
        /// leaves 128 px, so y is 289. Horizontally it is centred on the field when both sides fit,
        /// and right-aligned with the field when the right side is short. Otherwise x stays 0
        /// unless width minus left exceeds 800. Example: left 500, width 200, window 1024 gives x
        /// 200.
        /// </summary>
        public static string AttachOskJS = @"
(function($) {

    'use strict';

    $.fn.onScreenKeyboard = function() {

        var $keyboardTriggers = this;
        var $input = $();

        function calculatePostion() {
            debugger;
            var rect = $input[0].getBoundingClientRect();
            var left = rect.left;
            var top = rect.top;
            var width = rect.width;
            var height = rect.height;
            var windowWidth = window.innerWidth;
            var windowHeight = window.innerHeight;
            var oskWidth = 800;
            var oskHeight = 311;
            var xPostion = 0;
            var yPostion = 0;

            // 下部位置足够
            if (windowHeight - top - height > oskHeight) {
                yPostion = top + height;
            } else {
                yPostion = top - oskHeight;
            }

            var halfOskWidth = oskWidth / 2.0;
            var xMiddle = left + width / 2.0;

            // 左边位置够了
            if (xMiddle > halfOskWidth) {
                // 右边位置也够了
                if (xMiddle + halfOskWidth < windowWidth) {
                    xPostion = xMiddle - halfOskWidth;
                }
                //右边不够选择右对齐
                else {
                    xPostion = left + width - oskWidth;
                }
            } else {
                // 左边对齐右边也够，选择左对齐
                if (width - left > oskWidth) {
                    xPostion = left;
                }
            }

            return {
                x: xPostion,
                y: yPostion
            }
        }

        $keyboardTriggers.blur(function() {
            osk.hide();
        });

        $keyboardTriggers.click(function() {
            $input = $(this);
            var pos = calculatePostion();
            osk.show(pos.x, pos.y);
        });

        return this;

    };

})(jQuery);
window.onscroll = function() { osk.hide() };
$.merge($('input'), $('textarea')).onScreenKeyboard();
";
    }
}
